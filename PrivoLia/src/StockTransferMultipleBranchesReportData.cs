using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Row and filter holder for the multi-branch stock transfer report. Only some setters notify:
    /// the dates, the branch and supplier selections, ServerDate, IsTBDisable, IssuedQty,
    /// ReceivedQty and ReceivedQty1 to ReceivedQty10. All other members store silently, so fill
    /// them before the row is bound if a screen is to show them.
    /// </summary>
    public class StockTransferMultipleBranchesReportData:INotifyPropertyChanged
    {
        #region Private Variable...
        /// <summary>
        /// The default bounds are the instant of construction, time of day included, so two rows
        /// built moments apart hold different values.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// The selections start as empty instances, not null. FirePropertyChanged restores an empty
        /// instance when null is assigned, but only while a listener is attached.
        /// </summary>
        private CommonMstData hFromBranch = new CommonMstData();
        private CommonMstData hToBranch = new CommonMstData();
        private string branch = string.Empty;
        private string location = string.Empty;
        private string storageBin = string.Empty;
        private string product = string.Empty;
        private string productHSN = string.Empty;
        private string productGroup = string.Empty;
        private string barcodeNumber = string.Empty;
        private string brand = string.Empty;
        private string category = string.Empty;
        private string subCategory = string.Empty;
        private string type = string.Empty;
        private string subType = string.Empty;
        private string style = string.Empty;
        private string variant = string.Empty;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private string color = string.Empty;
        private string size = string.Empty;
        private decimal balanceQty = 0;
        private string expiryDate = string.Empty;
        private decimal exchangeRate = 0;
        private decimal issuedQty = 0;
        private decimal receivedQty = 0;
        private decimal salesQty = 0;
        /// <summary>
        /// Ten numbered slots each for balance, sales and received quantity, all starting at 0.
        /// Nothing here ties a slot to a branch; the filler decides which slot holds which branch's
        /// figure.
        /// </summary>
        private decimal balanceQty1 = 0;
        private decimal balanceQty2 = 0;
        private decimal balanceQty3 = 0;
        private decimal balanceQty4 = 0;
        private decimal balanceQty5 = 0;
        private decimal balanceQty6 = 0;
        private decimal balanceQty7 = 0;
        private decimal balanceQty8 = 0;
        private decimal balanceQty9 = 0;
        private decimal balanceQty10 = 0;
        private decimal salesQty1 = 0;
        private decimal salesQty2 = 0;
        private decimal salesQty3 = 0;
        private decimal salesQty4 = 0;
        private decimal salesQty5 = 0;
        private decimal salesQty6 = 0;
        private decimal salesQty7 = 0;
        private decimal salesQty8 = 0;
        private decimal salesQty9 = 0;
        private decimal salesQty10 = 0;
        private decimal receivedQty1 = 0;
        private decimal receivedQty2 = 0;
        private decimal receivedQty3 = 0;
        private decimal receivedQty4 = 0;
        private decimal receivedQty5 = 0;
        private decimal receivedQty6 = 0;
        private decimal receivedQty7 = 0;
        private decimal receivedQty8 = 0;
        private decimal receivedQty9 = 0;
        private decimal receivedQty10 = 0;
        private decimal pRate = 0;
        private decimal mrp = 0;
        private decimal saleRate = 0;
        private long productId = 0;
        private long binId = 0;
        private long colorId = 0;
        private long sizeId = 0;
        private long branchId = 0;
        private long brandId = 0;
        private long categoryId = 0;
        private long subCategoryId = 0;
        private long typeId = 0;
        private long subTypeId = 0;
        private long styleId = 0;
        private long variantId = 0;
        private long locationId = 0;
        private DateTime serverDate=DateTime.Now;
        /// <summary>
        /// Kept as an int with 0 as the default. The setter notifies, so controls bound to it
        /// update when it changes.
        /// </summary>
        private int isTBDisable = 0;
        private CommonMstData supplierAccount = new CommonMstData();
        private string formula1=string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        #endregion

        #region Public Property...
        /// <summary>
        /// This is Used to Get or Set Formula1
        /// </summary>
        public string Formula1
        {
            get { return this.formula1; }
            set { this.formula1 = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Formula2
        /// </summary>
        public string Formula2
        {
            get { return this.formula2; }
            set { this.formula2 = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Formula3
        /// </summary>
        public string Formula3
        {
            get { return this.formula3; }
            set { this.formula3 = value; }
        }
        /// <summary>
        /// This is Used to Get SupplierAccount
        /// </summary>
        public CommonMstData SupplierAccount
        {
            get { return this.supplierAccount; }
            // Assigning null with a listener attached raises "SupplierAccount" twice: first with
            // the null value, then again once FirePropertyChanged puts an empty CommonMstData in
            // its place.
            set { this.supplierAccount = value; FirePropertyChanged("SupplierAccount"); }
        }
        /// <summary>
        /// This is Used to Get or Set IsTBDisable
        /// </summary>
        public int IsTBDisable 
        {
            get { return this.isTBDisable;}
            set { this.isTBDisable = value; FirePropertyChanged("IsTBDisable"); }
        }
        /// <summary>
        /// This is Used to Get or Set Date
        /// </summary>
        public DateTime ServerDate 
        {
            get { return this.serverDate; }
            // Only "ServerDate" is notified. A binding on ServerDateAsyyyyMMdd is not told and
            // keeps its old text.
            set { this.serverDate = value; FirePropertyChanged("ServerDate"); }
        }

        /// <summary>
        /// This is Used to Get ServerDate
        /// ReadOnly Proeprty
        /// </summary>
        public string ServerDateAsyyyyMMdd
        {
            get
            {
                // The custom pattern gives zero-padded month and day joined by hyphens. No culture
                // is passed, so the year and date parts follow the current culture's calendar.
                return this.ServerDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// This is Used to Get LocationId
        /// </summary>
        public long LocationId 
        {
            get { return this.locationId;}
            // LocationId and the other Id members below store without notifying. They are read by
            // whoever runs the report, not watched by the screen.
            set { this.locationId = value;}
        }
        /// <summary>
        /// This is Used to Get or Set Branch
        /// </summary>
        public CommonMstData HFromBranch
        {
            get
            {
                return this.hFromBranch;
            }
            set
            {
                // Same null handling as SupplierAccount: a null is notified, then replaced by an
                // empty instance, which is notified again. Handlers of the first event see null.
                this.hFromBranch = value; FirePropertyChanged("HFromBranch");
            }
        }
        /// <summary>
        /// This is Used to Get or Set Branch
        /// </summary>
        public CommonMstData HToBranch
        {
            get
            {
                return this.hToBranch;
            }
            set
            {
                // Same null handling as HFromBranch, applied to the destination selection.
                this.hToBranch = value; FirePropertyChanged("HToBranch");
            }
        }
        /// <summary>
        /// This is Used to Get Or Set VarientId
        /// </summary>
        public long VariantId 
        {
            get { return this.variantId; }
            set { this.variantId = value; }
        }
        /// <summary>
        /// This is Used to Get Or Set StyleId
        /// </summary>
        public long StyleId
        {
            get { return this.styleId; }
            set { this.styleId = value; }
        }
        /// <summary>
        /// This is Used to Get Or Set SubType
        /// </summary>
        public long SubTypeId
        {
            get { return this.subTypeId; }
            set { this.subTypeId = value; }
        }
        /// <summary>
        /// This is Used to Get Or Set Type
        /// </summary>
        public long TypeId
        {
            get { return this.typeId; }
            set { this.typeId = value; }
        }
        /// <summary>
        /// This is Used to Get Or Set SubCategoryId
        /// </summary>
        public long SubCategoryId
        {
            get { return this.subCategoryId; }
            set { this.subCategoryId = value; }
        }
        /// <summary>
        /// This is Used to Get Or Set CategoryId
        /// </summary>
        public long CategoryId
        {
            get { return this.categoryId; }
            set { this.categoryId = value; }
        }
        /// <summary>
        /// This is Used to Get Or Set BrandId
        /// </summary>
        public long BrandId
        {
            get { return this.brandId; }
            set { this.brandId = value; }
        }
        /// <summary>
        /// This is Used to Get Or Set BranchId
        /// </summary>
        public long BranchId
        {
            get { return this.branchId; }
            set { this.branchId = value; }
        }
        /// <summary>
        /// This is Used to Get Or Set SizeId
        /// </summary>
        public long SizeId
        {
            get { return this.sizeId; }
            set { this.sizeId = value; }
        }
        /// <summary>
        /// This is Used to Get Or Set ColorId
        /// </summary>
        public long ColorId
        {
            get { return this.colorId; }
            set { this.colorId = value; }
        }
        /// <summary>
        /// This is Used to Get Or Set BinId
        /// </summary>
        public long BinId
        {
            get { return this.binId; }
            set { this.binId = value; }
        }
        /// <summary>
        /// This is Used to Get or Set ProductId
        /// </summary>
        public long ProductId 
        { 
            get { return this.productId;}
            set { this.productId = value;}
        }
        /// <summary>
        /// This is Used to Get or Set SaleRate
        /// </summary>
        public decimal SaleRate
        {
            get { return this.saleRate; }
            set { this.saleRate = value; }
        }
        /// <summary>
        /// This is Used to Get or Set MRP
        /// </summary>
        public decimal MRP
        {
            get { return this.mrp; }
            set { this.mrp = value; }
        }
        /// <summary>
        /// This is Used to Get or Set PRate
        /// </summary>
        public decimal PRate
        {
            get { return this.pRate; }
            set { this.pRate = value; }
        }
        /// <summary>
        /// This is Used to Get or Set ReceivedQty1
        /// </summary>
        public decimal ReceivedQty1
        {
            get { return this.receivedQty1; }
            // ReceivedQty1 to ReceivedQty10 notify on every assignment, even when the new value
            // equals the old one.
            set { this.receivedQty1 = value; FirePropertyChanged("ReceivedQty1"); }
        }

        /// <summary>
        /// This is Used to Get or Set ReceivedQty2
        /// </summary>
        public decimal ReceivedQty2
        {
            get { return this.receivedQty2; }
            set { this.receivedQty2 = value; FirePropertyChanged("ReceivedQty2"); }
        }

        /// <summary>
        /// This is Used to Get or Set ReceivedQty3
        /// </summary>
        public decimal ReceivedQty3
        {
            get { return this.receivedQty3; }
            set { this.receivedQty3 = value; FirePropertyChanged("ReceivedQty3"); }
        }

        /// <summary>
        /// This is Used to Get or Set ReceivedQty4
        /// </summary>
        public decimal ReceivedQty4
        {
            get { return this.receivedQty4; }
            set { this.receivedQty4 = value; FirePropertyChanged("ReceivedQty4"); }
        }

        /// <summary>
        /// This is Used to Get or Set ReceivedQty5
        /// </summary>
        public decimal ReceivedQty5
        {
            get { return this.receivedQty5; }
            set { this.receivedQty5 = value; FirePropertyChanged("ReceivedQty5"); }
        }

        /// <summary>
        /// This is Used to Get or Set ReceivedQty6
        /// </summary>
        public decimal ReceivedQty6
        {
            get { return this.receivedQty6; }
            set { this.receivedQty6 = value; FirePropertyChanged("ReceivedQty6"); }
        }

        /// <summary>
        /// This is Used to Get or Set ReceivedQty7
        /// </summary>
        public decimal ReceivedQty7
        {
            get { return this.receivedQty7; }
            set { this.receivedQty7 = value; FirePropertyChanged("ReceivedQty7"); }
        }

        /// <summary>
        /// This is Used to Get or Set ReceivedQty8
        /// </summary>
        public decimal ReceivedQty8
        {
            get { return this.receivedQty8; }
            set { this.receivedQty8 = value; FirePropertyChanged("ReceivedQty8"); }
        }

        /// <summary>
        /// This is Used to Get or Set ReceivedQty9
        /// </summary>
        public decimal ReceivedQty9
        {
            get { return this.receivedQty9; }
            set { this.receivedQty9 = value; FirePropertyChanged("ReceivedQty9"); }
        }

        /// <summary>
        /// This is Used to Get or Set ReceivedQty10
        /// </summary>
        public decimal ReceivedQty10
        {
            get { return this.receivedQty10; }
            set { this.receivedQty10 = value; FirePropertyChanged("ReceivedQty10"); }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty1
        /// </summary>
        public decimal SalesQty1
        {
            get { return this.salesQty1; }
            // The SalesQty slots store without notifying, so unlike the ReceivedQty slots a bound
            // cell won't refresh if one changes after binding.
            set { this.salesQty1 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty2
        /// </summary>
        public decimal SalesQty2
        {
            get { return this.salesQty2; }
            set { this.salesQty2 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty3
        /// </summary>
        public decimal SalesQty3
        {
            get { return this.salesQty3; }
            set { this.salesQty3 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty4
        /// </summary>
        public decimal SalesQty4
        {
            get { return this.salesQty4; }
            set { this.salesQty4 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty5
        /// </summary>
        public decimal SalesQty5
        {
            get { return this.salesQty5; }
            set { this.salesQty5 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty6
        /// </summary>
        public decimal SalesQty6
        {
            get { return this.salesQty6; }
            set { this.salesQty6 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty7
        /// </summary>
        public decimal SalesQty7
        {
            get { return this.salesQty7; }
            set { this.salesQty7 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty8
        /// </summary>
        public decimal SalesQty8
        {
            get { return this.salesQty8; }
            set { this.salesQty8 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty9
        /// </summary>
        public decimal SalesQty9
        {
            get { return this.salesQty9; }
            set { this.salesQty9 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty10
        /// </summary>
        public decimal SalesQty10
        {
            get { return this.salesQty10; }
            set { this.salesQty10 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set BalanceQty1
        /// </summary>
        public decimal BalanceQty1
        {
            get { return this.balanceQty1; }
            // The BalanceQty slots also store silently. Nothing here keeps a balance slot in step
            // with its received and sales slots; each is set on its own.
            set { this.balanceQty1 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set BalanceQty2
        /// </summary>
        public decimal BalanceQty2
        {
            get { return this.balanceQty2; }
            set { this.balanceQty2 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set BalanceQty3
        /// </summary>
        public decimal BalanceQty3
        {
            get { return this.balanceQty3; }
            set { this.balanceQty3 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set BalanceQty4
        /// </summary>
        public decimal BalanceQty4
        {
            get { return this.balanceQty4; }
            set { this.balanceQty4 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set BalanceQty5
        /// </summary>
        public decimal BalanceQty5
        {
            get { return this.balanceQty5; }
            set { this.balanceQty5 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set BalanceQty6
        /// </summary>
        public decimal BalanceQty6
        {
            get { return this.balanceQty6; }
            set { this.balanceQty6 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set BalanceQty7
        /// </summary>
        public decimal BalanceQty7
        {
            get { return this.balanceQty7; }
            set { this.balanceQty7 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set BalanceQty8
        /// </summary>
        public decimal BalanceQty8
        {
            get { return this.balanceQty8; }
            set { this.balanceQty8 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set BalanceQty9
        /// </summary>
        public decimal BalanceQty9
        {
            get { return this.balanceQty9; }
            set { this.balanceQty9 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set BalanceQty10
        /// </summary>
        public decimal BalanceQty10
        {
            get { return this.balanceQty10; }
            set { this.balanceQty10 = value; }
        }

        /// <summary>
        /// This is Used to Get or Set SalesQty
        /// </summary>
        public decimal SalesQty
        {
            get { return this.salesQty; }
            // The SalesQty total does not notify, while ReceivedQty and IssuedQty do.
            set { this.salesQty = value; }
        }

        /// <summary>
        /// This is Used to Get or Set ReceivedQty
        /// </summary>
        public decimal ReceivedQty
        {
            get { return this.receivedQty; }
            // Not summed from ReceivedQty1 to ReceivedQty10; the total and the slots are set
            // separately.
            set { this.receivedQty = value; FirePropertyChanged("ReceivedQty");}
        }
        /// <summary>
        /// This is Used to Get or Set IssuedQty
        /// </summary>
        public decimal IssuedQty
        {
            get { return this.issuedQty; }
            set { this.issuedQty = value; FirePropertyChanged("IssuedQty"); }
        }
        /// <summary>
        /// This is Used to Get or Set ExchangeRate
        /// </summary>
        public decimal ExchangeRate 
        { 
            get { return this.exchangeRate; }
            // ExchangeRate defaults to 0. Nothing in this class multiplies or divides by it.
            set { this.exchangeRate = value; }
        }
        /// <summary>
        /// This is Used to Get or Set ExpiryDate
        /// </summary>
        public string ExpiryDate 
        { 
            get { return this.expiryDate; }
            // ExpiryDate is held as text, so no date parsing or range check happens here.
            set { this.expiryDate = value; }
        }
        /// <summary>
        /// This is Used to Get or Set BalanceQty
        /// </summary>
        public decimal BalanceQty
        {
            get { return this.balanceQty; }
            set { this.balanceQty = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Size
        /// </summary>
        public string Size
        {
            get { return this.size; }
            set { this.size = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Color
        /// </summary>
        public string Color
        {
            get { return this.color; }
            set { this.color = value; }
        }
        /// <summary>
        /// This is Used to Get or Set PartNo2
        /// </summary>
        public string PartNo2
        {
            get { return this.partNo2; }
            set { this.partNo2 = value; }
        }
        /// <summary>
        /// This is Used to Get or Set ConsignmentNo
        /// </summary>
        public string ConsignmentNo
        {
            get { return this.consignmentNo; }
            set { this.consignmentNo = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Variant
        /// </summary>
        public string Variant
        {
            get { return this.variant; }
            set { this.variant = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Style
        /// </summary>
        public string Style
        {
            get { return this.style; }
            set { this.style = value; }
        }
        /// <summary>
        /// This is Used to Get or Set SubType
        /// </summary>
        public string SubType 
        {
            get { return this.subType;}
            set { this.subType = value;}
        }
        /// <summary>
        /// This is Used to Get or Set Type
        /// </summary>
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        /// <summary>
        /// This is Used to Get or Set SubCategory
        /// </summary>
        public string SubCategory
        {
            get { return this.subCategory; }
            set { this.subCategory = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Category
        /// </summary>
        public string Category
        {
            get { return this.category; }
            set { this.category = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Brand
        /// </summary>
        public string Brand
        {
            get { return this.brand; }
            set { this.brand = value; }
        }
        /// <summary>
        /// This is Used to Get or Set BarcodeNumber
        /// </summary>
        public string BarcodeNumber
        {
            get { return this.barcodeNumber; }
            set { this.barcodeNumber = value; }
        }
        /// <summary>
        /// This is Used to Get or Set ProductGroup
        /// </summary>
        public string ProductGroup
        {
            get { return this.productGroup; }
            set { this.productGroup = value; }
        }
        /// <summary>
        /// This is Used to Get or Set ProductHSN
        /// </summary>
        public string ProductHSN
        {
            get { return this.productHSN; }
            set { this.productHSN = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Product
        /// </summary>
        public string Product
        {
            get { return this.product; }
            set { this.product = value; }
        }
        /// <summary>
        /// This is Used to Get or Set StorageBin
        /// </summary>
        public string StorageBin
        {
            get { return this.storageBin; }
            set { this.storageBin = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Location
        /// </summary>
        public string Location
        {
            get { return this.location; }
            set { this.location = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Branch
        /// </summary>
        public string Branch
        {
            get { return this.branch; }
            set { this.branch = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Date
        /// </summary>
        public DateTime FromDate 
        {
            get { return this.fromDate; }
            // Only "FromDate" is notified. FromDateAsyyyyMMdd raises nothing of its own and is
            // re-read only when a binding refreshes for another reason.
            set { this.fromDate = value; FirePropertyChanged("FromDate"); }
        }

        /// <summary>
        /// This is Used to Get FromDate
        /// ReadOnly Proeprty
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                // Same pattern as ServerDateAsyyyyMMdd: zero-padded, hyphen-separated, calendar of
                // the current culture.
                return this.FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// This is Used to Get or Set Date
        /// </summary>
        public DateTime ToDate
        {
            get { return this.toDate; }
            // Nothing here checks that ToDate is not earlier than FromDate.
            set { this.toDate = value; FirePropertyChanged("ToDate"); }
        }

        /// <summary>
        /// This is Used to Get ToDate
        /// ReadOnly Proeprty
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return this.ToDate.ToString("yyyy-MM-dd");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method called for fires property changed event.
        /// </summary>
        /// <param name="propertyName"></param>
        void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the whole method is skipped, including the null resets below. A
            // null assigned to HFromBranch, HToBranch or SupplierAccount then stays stored, and
            // the getter returns null.
            if (this.PropertyChanged != null)
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event goes out before any reset, so handlers of this first call read the
                    // null value.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Only these three reference-typed selections are repaired. Every other
                    // property passes through unchanged.
                    if (propertyName == "HFromBranch")
                    {
                        if (this.HFromBranch == null)
                        {
                            // This goes back through the setter, which calls this method again and
                            // raises a second "HFromBranch" event. That inner call finds a
                            // non-null value, so the recursion stops after one extra level.
                            this.HFromBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HToBranch")
                    {
                        if (this.HToBranch == null)
                        {
                            // Same re-entry as HFromBranch: one further event, then it stops.
                            this.HToBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SupplierAccount")
                    {
                        if (this.SupplierAccount == null)
                        {
                            // Same re-entry: listeners see "SupplierAccount" twice for one null
                            // assignment.
                            this.SupplierAccount = new CommonMstData();
                        }
                    }
                }
        }

        #endregion
    }
}
