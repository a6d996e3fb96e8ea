/*
 * Holds one bindable row of an item-wise profitability report: a branch and product, a date range,
 * voucher details, and quantity, unit cost and value figures for opening stock, purchases,
 * cumulative cost, sales, cost of goods sold, profitability, balance and issue cost. The class
 * does no arithmetic between these figures, so every total or rate must already be worked out by
 * whoever fills the row. Most setters raise PropertyChanged through FirePropertyChanged. After
 * announcing a null Branch or Product, FirePropertyChanged replaces it with a fresh CommonMstData.
 * The two yyyy-MM-dd properties format FromDate and ToDate again on every read.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace CommonLib
{
    public class DynamicItemWiseProfitabilityReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Branch and Product start as empty CommonMstData instances rather than null.
        /// FirePropertyChanged restores an empty instance whenever null is assigned through the
        /// property, so readers outside a PropertyChanged handler see a non-null object after any
        /// set.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        /// <summary>
        /// Both dates default to the moment of construction, time of day included. They are read
        /// from the clock separately, so a fresh instance can have FromDate and ToDate a few ticks
        /// apart.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Date is kept as text, so no parsing or formatting is applied to it, and it has no link
        /// to FromDate or ToDate.
        /// </summary>
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private string account = string.Empty;

        /// <summary>
        /// Each movement below is kept as a quantity, unit cost and value trio. Nothing checks that
        /// value equals quantity times unit cost: with a quantity of 4 and a unit cost of 2.50, any
        /// value can be stored.
        /// </summary>
        private decimal openingQty = decimal.Zero;
        private decimal openingUnitCost = decimal.Zero;
        private decimal openingValue = decimal.Zero;

        private decimal purchaseQty = decimal.Zero;
        private decimal purchaseUnitCost = decimal.Zero;
        private decimal purchaseValue = decimal.Zero;

        /// <summary>
        /// CumulativeCostQ, CumulativeCostP and CumulativeCostC are stored and notified
        /// independently of each other and of the opening and purchase figures.
        /// </summary>
        private decimal cumulativeCostQ = decimal.Zero;
        private decimal cumulativeCostP = decimal.Zero;
        private decimal cumulativeCostC = decimal.Zero;

        private decimal salesQty = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        private decimal salesValue = decimal.Zero;

        private decimal costofgoodssoldQty = decimal.Zero;
        private decimal costofgoodssoldUnitCost = decimal.Zero;
        private decimal costofgoodssoldValue = decimal.Zero;

        /// <summary>
        /// Profitability has a unit cost and a total value but no quantity. As with the trios, only
        /// the total notifies.
        /// </summary>
        private decimal profitabilityUnitCost = decimal.Zero;
        private decimal profitabilityTotalValue = decimal.Zero;

        private decimal balanceQty = decimal.Zero;
        private decimal balanceUnitCost = decimal.Zero;
        private decimal balanceValue = decimal.Zero;

        private decimal issueCostQty = decimal.Zero;
        private decimal issueCostUnitCost = decimal.Zero;
        private decimal issueCostValue = decimal.Zero;


        /// <summary>
        /// bProduct is exposed through BProduct, whose setter stores the value without raising
        /// PropertyChanged.
        /// </summary>
        private string bProduct = string.Empty;
        /// <summary>
        /// Five free-text slots; each notifies under its own name when set.
        /// </summary>
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        private string brand = string.Empty;
        private string time = string.Empty;
        private string productHSN = string.Empty;
        private string userName = string.Empty;
        private string category = string.Empty;
        private string styleNo = string.Empty;

        /// <summary>
        /// ProductHSN, Time and UserName are plain stores with no notification, so a binding is not
        /// told when they change after it has read them.
        /// </summary>
        public string ProductHSN
        {
            get { return this.productHSN; }
            set { this.productHSN = value; }
        }

        public string Time
        {
            get { return this.time; }
            set { this.time = value; }
        }

        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        /// <summary>
        /// The literal passed to FirePropertyChanged must match the property name exactly, because
        /// listeners compare names as strings. Renaming a property means changing this text too.
        /// </summary>
        public string Brand
        {
            get { return this.brand; }
            set
            {
                this.brand = value;
                this.FirePropertyChanged("Brand");
            }
        }

        public string Category
        {
            get { return this.category; }
            set
            {
                this.category = value;
                this.FirePropertyChanged("Category");
            }
        }

        public string StyleNo
        {
            get { return this.styleNo; }
            set
            {
                this.styleNo = value;
                this.FirePropertyChanged("StyleNo");
            }
        }

        /// <summary>
        /// Setting a formula to the value it already holds still raises the event, because no
        /// setter here compares old and new values.
        /// </summary>
        public string Formula1
        {
            get { return this.formula1; }
            set
            {
                this.formula1 = value;
                this.FirePropertyChanged("Formula1");
            }
        }
        public string Formula2
        {
            get { return this.formula2; }
            set
            {
                this.formula2 = value;
                this.FirePropertyChanged("Formula2");
            }
        }
        public string Formula3
        {
            get { return this.formula3; }
            set
            {
                this.formula3 = value;
                this.FirePropertyChanged("Formula3");
            }
        }
        public string Formula4
        {
            get { return this.formula4; }
            set
            {
                this.formula4 = value;
                this.FirePropertyChanged("Formula4"); 
            }
        }
        public string Formula5
        {
            get { return this.formula5; }
            set
            {
                this.formula5 = value;
                this.FirePropertyChanged("Formula5");
            }
        }
        public string BProduct
        {
            get { return this.bProduct; }
            set
            {
                this.bProduct = value;
            }
        }

        /// <summary>
        /// RNo is an auto-property that starts at 0 and raises no notification.
        /// </summary>
        public int RNo { get; set; }

        public DateTime FromDate
        {
            get { return this.fromDate; }
            set
            {
                this.fromDate = value;
                this.FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Reformatted from FromDate on every read as a four-digit year, a two-digit month and a
        /// two-digit day joined by dashes; the time of day is dropped. The FromDate setter only
        /// sends "FromDate", so a binding on this string is not told when the date changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return this.FromDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime ToDate
        {
            get { return this.toDate; }
            set
            {
                this.toDate = value;
                this.FirePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// Same format as FromDateAsyyyyMMdd but taken from ToDate. It is likewise not announced
        /// when ToDate changes.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return this.ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Assigning null here raises "Branch" with the property still null. FirePropertyChanged
        /// then assigns a new CommonMstData through this setter, which raises "Branch" a second
        /// time.
        /// </summary>
        public CommonMstData Branch
        {
            get { return this.branch; }
            set
            {
                this.branch = value;
                this.FirePropertyChanged("Branch");
            }
        }

        /// <summary>
        /// Behaves like Branch: a null assignment is announced first and then replaced by a new
        /// empty CommonMstData, with a second "Product" notification.
        /// </summary>
        public CommonMstData Product
        {
            get { return this.product; }
            set
            {
                this.product = value;
                this.FirePropertyChanged("Product");
            }
        }

        /// <summary>
        /// Date, VoucherNo and Account store silently, unlike the figures below.
        /// </summary>
        public string Date
        {
            get { return this.date; }
            set { this.date = value; }
        }

        public string VoucherNo
        {
            get { return this.voucherNo; }
            set { this.voucherNo = value; }
        }

        public string Account
        {
            get { return this.account; }
            set { this.account = value; }
        }

        public decimal OpeningQty
        {
            get { return this.openingQty; }
            set
            {
                this.openingQty = value;
                this.FirePropertyChanged("OpeningQty");
            }
        }

        /// <summary>
        /// Unit cost setters store silently, while the quantity and value setters on either side
        /// notify. A binding on a unit cost is not told when it alone changes.
        /// </summary>
        public decimal OpeningUnitCost
        {
            get { return this.openingUnitCost; }
            set { this.openingUnitCost = value; }
        }

        public decimal OpeningValue
        {
            get { return this.openingValue; }
            set
            {
                this.openingValue = value;
                this.FirePropertyChanged("OpeningValue");
            }
        }

        public decimal PurchaseQty
        {
            get { return this.purchaseQty; }
            set
            {
                this.purchaseQty = value;
                this.FirePropertyChanged("PurchaseQty");
            }
        }

        /// <summary>
        /// The purchase unit cost is stored as given; it is not derived from PurchaseValue divided
        /// by PurchaseQty.
        /// </summary>
        public decimal PurchaseUnitCost
        {
            get { return this.purchaseUnitCost; }
            set { this.purchaseUnitCost = value; }
        }

        public decimal PurchaseValue
        {
            get { return this.purchaseValue; }
            set
            {
                this.purchaseValue = value;
                this.FirePropertyChanged("PurchaseValue");
            }
        }

        public decimal CumulativeCostQ
        {
            get { return this.cumulativeCostQ; }
            set
            {
                this.cumulativeCostQ = value;
                this.FirePropertyChanged("CumulativeCostQ");
            }
        }

        public decimal CumulativeCostP
        {
            get { return this.cumulativeCostP; }
            set
            {
                this.cumulativeCostP = value;
                this.FirePropertyChanged("CumulativeCostP");
            }
        }


        public decimal CumulativeCostC
        {
            get { return this.cumulativeCostC; }
            set
            {
                this.cumulativeCostC = value;
                this.FirePropertyChanged("CumulativeCostC");
            }
        }

        public decimal SalesQty
        {
            get { return this.salesQty; }
            set
            {
                this.salesQty = value;
                this.FirePropertyChanged("SalesQty");
            }
        }

        /// <summary>
        /// SalesRate, like the unit costs, raises no notification.
        /// </summary>
        public decimal SalesRate
        {
            get { return this.salesRate; }
            set { this.salesRate = value; }
        }

        public decimal SalesValue
        {
            get { return this.salesValue; }
            set
            {
                this.salesValue = value;
                this.FirePropertyChanged("SalesValue");
            }
        }

        /// <summary>
        /// The notification names use the property spelling, CostOfGoodsSold…, not the lower-case
        /// field spelling.
        /// </summary>
        public decimal CostOfGoodsSoldQty
        {
            get { return this.costofgoodssoldQty; }
            set
            {
                this.costofgoodssoldQty = value;
                this.FirePropertyChanged("CostOfGoodsSoldQty");
            }
        }

        public decimal CostOfGoodsSoldUnitCost
        {
            get { return this.costofgoodssoldUnitCost; }
            set { this.costofgoodssoldUnitCost = value; }
        }

        public decimal CostOfGoodsSoldValue
        {
            get { return this.costofgoodssoldValue; }
            set
            {
                this.costofgoodssoldValue = value;
                this.FirePropertyChanged("CostOfGoodsSoldValue");
            }
        }
        
        /// <summary>
        /// Like the unit costs, ProfitabilityUnitCost is silent; only ProfitabilityTotalValue
        /// notifies.
        /// </summary>
        public decimal ProfitabilityUnitCost
        {
            get { return this.profitabilityUnitCost; }
            set { this.profitabilityUnitCost = value; }
        }

        public decimal ProfitabilityTotalValue
        {
            get { return this.profitabilityTotalValue; }
            set
            {
                this.profitabilityTotalValue = value;
                this.FirePropertyChanged("ProfitabilityTotalValue");
            }
        }

        /// <summary>
        /// The balance figures are stored as given; nothing here carries opening plus purchases
        /// minus issues into them.
        /// </summary>
        public decimal BalanceQty
        {
            get { return this.balanceQty; }
            set
            {
                this.balanceQty = value;
                this.FirePropertyChanged("BalanceQty");
            }
        }

        public decimal BalanceUnitCost
        {
            get { return this.balanceUnitCost; }
            set { this.balanceUnitCost = value; }
        }

        public decimal BalanceValue
        {
            get { return this.balanceValue; }
            set
            {
                this.balanceValue = value;
                this.FirePropertyChanged("BalanceValue");
            }
        }

        /// <summary>
        /// The issue cost trio follows the same pattern: quantity and value notify, unit cost does
        /// not.
        /// </summary>
        public decimal IssueCostQty
        {
            get { return this.issueCostQty; }
            set
            {
                this.issueCostQty = value;
                this.FirePropertyChanged("IssueCostQty");
            }
        }

        public decimal IssueCostUnitCost
        {
            get { return this.issueCostUnitCost; }
            set { this.issueCostUnitCost = value; }
        }

        public decimal IssueCostValue
        {
            get { return this.issueCostValue; }
            set
            {
                this.issueCostValue = value;
                this.FirePropertyChanged("IssueCostValue");
            }
        }
    

#region "PropertyCHange"

        /// <summary>
        /// The event starts with an empty handler, so it is non-null from construction and raising
        /// it needs no subscriber. Handlers added later run alongside the empty one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        /// <summary>
        /// Ignores a null or empty name, then raises the event for the given name. For "Branch" and
        /// "Product", it then replaces a null value by assigning through the setter, which
        /// re-enters this method once. On that second call the value is non-null, so the recursion
        /// stops there.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The null check runs after the event, so handlers of the first notification
                    // still observe null. Trace: Branch = null → event "Branch" (value null) →
                    // Branch = new CommonMstData → event "Branch" again → check finds a value and
                    // stops.
                    if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            this.Branch = new CommonMstData();
                        }
                    }

                    if (propertyName == "Product")
                    {
                        if (this.Product == null)
                        {
                            this.Product = new CommonMstData();
                        }
                    }
                }
            }
        }
    #endregion PropertyCHange
    }

}
