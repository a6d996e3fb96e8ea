using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The header of a bill of the newer point-of-sale screen (AccountingPOSViewModelNew): the header
    /// members that the view model, its screens and prints read and set, as AccountingPOSHeaderData
    /// holds them for the older screen.
    /// </summary>
    public class AccountingPOSHeaderDataNew : INotifyPropertyChanged
    {
        private AccountingPOSViewModelNew _viewModel;

        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        private CommonMstData branch = new CommonMstData();
        private string broker = string.Empty;
        private CommonMstData cSTAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private string cardNo = string.Empty;
        private CommonMstData cashAccount = new CommonMstData();
        private string code = string.Empty;
        private long copyVNoTransId = 0;
        private CommonMstData couponAccount = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private string customer = string.Empty;
        private string customerForConfiguration = string.Empty;
        private DateTime dOB = DateTime.Now;
        private DateTime date = DateTime.Now;
        private string description = string.Empty;
        private decimal discAmount = decimal.Zero;
        private decimal discPercentage = decimal.Zero;
        private CommonMstData discStructure = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        private string driver = string.Empty;
        private DateTime dueDate = DateTime.Now;
        private long editBinId = 0;
        private string email = string.Empty;
        private CommonMstData exSalesAccount = new CommonMstData();
        private decimal exchangeRate = decimal.Zero;
        private CommonMstData exchangeRateType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private long holdedAgainstTransId = 0;
        private string instDetails = string.Empty;
        private string instNo = string.Empty;
        private string invDate = string.Empty;
        private string invNo = string.Empty;
        private string invRefBillDate = string.Empty;
        private string invRefBillNo = string.Empty;
        private DateTime lRDate = DateTime.Now;
        private string lRNo = string.Empty;
        private CommonMstData location = new CommonMstData();
        private CommonMstData loyalityAccount = new CommonMstData();
        private string mobileNo = string.Empty;
        private string mrVNo = string.Empty;
        private string pSUser = string.Empty;
        private CommonMstData party = new CommonMstData();
        private CommonMstData partyForConfiguration = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private decimal productNet = decimal.Zero;
        private decimal productRate = decimal.Zero;
        private DateTime refBillDate = DateTime.Now;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private CommonMstData roundoffAccount = new CommonMstData();
        private CommonMstData salesAccount = new CommonMstData();
        private CommonMstData scheme = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private string transactedUser = string.Empty;
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData vATAccount = new CommonMstData();
        private string vehicle = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        private string waybill = string.Empty;

        public AccountingPOSHeaderDataNew(AccountingPOSViewModelNew viewModel)
        {
            _viewModel = viewModel;
        }

        public string Address1 { get { return address1; } set { address1 = value; FirePropertyChanged("Address1"); } }
        public string Address2 { get { return address2; } set { address2 = value; FirePropertyChanged("Address2"); } }
        public string Address3 { get { return address3; } set { address3 = value; FirePropertyChanged("Address3"); } }
        public CommonMstData Agent { get { return agent; } set { agent = value; FirePropertyChanged("Agent"); } }
        public BarcodePolicyMstData BarcodePolicyData { get { return barcodePolicyData; } set { barcodePolicyData = value; FirePropertyChanged("BarcodePolicyData"); } }
        public CommonMstData Branch { get { return branch; } set { branch = value; FirePropertyChanged("Branch"); } }
        public string Broker { get { return broker; } set { broker = value; FirePropertyChanged("Broker"); } }
        public CommonMstData CSTAccount { get { return cSTAccount; } set { cSTAccount = value; FirePropertyChanged("CSTAccount"); } }
        public CommonMstData CardAccount { get { return cardAccount; } set { cardAccount = value; FirePropertyChanged("CardAccount"); } }
        public string CardNo { get { return cardNo; } set { cardNo = value; FirePropertyChanged("CardNo"); } }
        public CommonMstData CashAccount { get { return cashAccount; } set { cashAccount = value; FirePropertyChanged("CashAccount"); } }
        public string Code { get { return code; } set { code = value; FirePropertyChanged("Code"); } }
        public long CopyVNoTransId { get { return copyVNoTransId; } set { copyVNoTransId = value; FirePropertyChanged("CopyVNoTransId"); } }
        public CommonMstData CouponAccount { get { return couponAccount; } set { couponAccount = value; FirePropertyChanged("CouponAccount"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanged("Currency"); } }
        public string Customer { get { return customer; } set { customer = value; FirePropertyChanged("Customer"); } }
        public string CustomerForConfiguration { get { return customerForConfiguration; } set { customerForConfiguration = value; FirePropertyChanged("CustomerForConfiguration"); } }
        public DateTime DOB { get { return dOB; } set { dOB = value; FirePropertyChanged("DOB"); } }
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }
        public decimal DiscAmount { get { return discAmount; } set { discAmount = value; FirePropertyChanged("DiscAmount"); } }
        public decimal DiscPercentage { get { return discPercentage; } set { discPercentage = value; FirePropertyChanged("DiscPercentage"); } }
        public CommonMstData DiscStructure { get { return discStructure; } set { discStructure = value; FirePropertyChanged("DiscStructure"); } }
        public CommonMstData Division { get { return division; } set { division = value; FirePropertyChanged("Division"); } }
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanged("Driver"); } }
        public DateTime DueDate { get { return dueDate; } set { dueDate = value; FirePropertyChanged("DueDate"); } }
        public long EditBinId { get { return editBinId; } set { editBinId = value; FirePropertyChanged("EditBinId"); } }
        public string Email { get { return email; } set { email = value; FirePropertyChanged("Email"); } }
        public CommonMstData ExSalesAccount { get { return exSalesAccount; } set { exSalesAccount = value; FirePropertyChanged("ExSalesAccount"); } }
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public CommonMstData ExchangeRateType { get { return exchangeRateType; } set { exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }
        public long HoldedAgainstTransId { get { return holdedAgainstTransId; } set { holdedAgainstTransId = value; FirePropertyChanged("HoldedAgainstTransId"); } }
        public string InstDetails { get { return instDetails; } set { instDetails = value; FirePropertyChanged("InstDetails"); } }
        public string InstNo { get { return instNo; } set { instNo = value; FirePropertyChanged("InstNo"); } }
        public string InvDate { get { return invDate; } set { invDate = value; FirePropertyChanged("InvDate"); } }
        public string InvNo { get { return invNo; } set { invNo = value; FirePropertyChanged("InvNo"); } }
        public string InvRefBillDate { get { return invRefBillDate; } set { invRefBillDate = value; FirePropertyChanged("InvRefBillDate"); } }
        public string InvRefBillNo { get { return invRefBillNo; } set { invRefBillNo = value; FirePropertyChanged("InvRefBillNo"); } }
        public DateTime LRDate { get { return lRDate; } set { lRDate = value; FirePropertyChanged("LRDate"); } }
        public string LRNo { get { return lRNo; } set { lRNo = value; FirePropertyChanged("LRNo"); } }
        public CommonMstData Location { get { return location; } set { location = value; FirePropertyChanged("Location"); } }
        public CommonMstData LoyalityAccount { get { return loyalityAccount; } set { loyalityAccount = value; FirePropertyChanged("LoyalityAccount"); } }
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanged("MobileNo"); } }
        public string MrVNo { get { return mrVNo; } set { mrVNo = value; FirePropertyChanged("MrVNo"); } }
        public string PSUser { get { return pSUser; } set { pSUser = value; FirePropertyChanged("PSUser"); } }
        public CommonMstData Party { get { return party; } set { party = value; FirePropertyChanged("Party"); } }
        public CommonMstData PartyForConfiguration { get { return partyForConfiguration; } set { partyForConfiguration = value; FirePropertyChanged("PartyForConfiguration"); } }
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; FirePropertyChanged("PriceList"); } }
        public CommonMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        public decimal ProductNet { get { return productNet; } set { productNet = value; FirePropertyChanged("ProductNet"); } }
        public decimal ProductRate { get { return productRate; } set { productRate = value; FirePropertyChanged("ProductRate"); } }
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanged("RefBillDate"); } }
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanged("RefBillNo"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        public CommonMstData RoundoffAccount { get { return roundoffAccount; } set { roundoffAccount = value; FirePropertyChanged("RoundoffAccount"); } }
        public CommonMstData SalesAccount { get { return salesAccount; } set { salesAccount = value; FirePropertyChanged("SalesAccount"); } }
        public CommonMstData Scheme { get { return scheme; } set { scheme = value; FirePropertyChanged("Scheme"); } }
        public CommonMstData StorageBin { get { return storageBin; } set { storageBin = value; FirePropertyChanged("StorageBin"); } }
        public CommonMstData TaxClass { get { return taxClass; } set { taxClass = value; FirePropertyChanged("TaxClass"); } }
        public string TransactedUser { get { return transactedUser; } set { transactedUser = value; FirePropertyChanged("TransactedUser"); } }
        public CommonMstData Transporter { get { return transporter; } set { transporter = value; FirePropertyChanged("Transporter"); } }
        public CommonMstData VATAccount { get { return vATAccount; } set { vATAccount = value; FirePropertyChanged("VATAccount"); } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanged("Vehicle"); } }
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value; FirePropertyChanged("VoucherType"); } }
        public string Waybill { get { return waybill; } set { waybill = value; FirePropertyChanged("Waybill"); } }

        public string DOBAsString { get { return dOB.ToString("yyyy-MM-dd"); } }
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string DueDateAsyyyyMMdd { get { return dueDate.ToString("yyyy-MM-dd"); } }
        public string LRDateAsString { get { return lRDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }

        private decimal oldSaleRate = 0, newSaleRate = 0;
        private int otp = 0;
        public decimal OldSaleRate { get { return oldSaleRate; } set { oldSaleRate = value; FirePropertyChanged("OldSaleRate"); } }
        public decimal NewSaleRate { get { return newSaleRate; } set { newSaleRate = value; FirePropertyChanged("NewSaleRate"); } }
        public int OTP { get { return otp; } set { otp = value; FirePropertyChanged("OTP"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 1 when the header is filled from the pending vouchers taken into the bill (the pending
        /// window's copy of the summary's FPH).
        /// </summary>
        public int FPH { get { return fPH; } set { fPH = value; FirePropertyChanged("FPH"); } }
        private int fPH;

        private string barcode = string.Empty, shortDesc = string.Empty, splitableBarcode = string.Empty, productName = string.Empty;
        private CommonMstData items = new CommonMstData();
        private string voucherSeries = string.Empty, voucherSeriesNo = string.Empty, createdTime = string.Empty;
        private int voucherNo = 0, manualVoucher = 0;
        /// <summary>The barcode last scanned into the bill; its lines are matched on it.</summary>
        public string Barcode { get { return barcode; } set { barcode = value; FirePropertyChanged("Barcode"); } }
        /// <summary>The item picked in the item combo (null clears it).</summary>
        public CommonMstData Items { get { return items; } set { items = value; FirePropertyChanged("Items"); } }
        public string ShortDesc { get { return shortDesc; } set { shortDesc = value; FirePropertyChanged("ShortDesc"); } }
        public string SplitableBarcode { get { return splitableBarcode; } set { splitableBarcode = value; FirePropertyChanged("SplitableBarcode"); } }
        public string ProductName { get { return productName; } set { productName = value; FirePropertyChanged("ProductName"); } }
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; FirePropertyChanged("VoucherSeries"); } }
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public string VoucherSeriesNo { get { return voucherSeriesNo; } set { voucherSeriesNo = value; FirePropertyChanged("VoucherSeriesNo"); } }
        /// <summary>1 when the voucher number was given by hand.</summary>
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); } }
        /// <summary>The saved voucher's creation time as HHmmss.</summary>
        public string CreatedTime { get { return createdTime; } set { createdTime = value; FirePropertyChanged("CreatedTime"); } }
        public string PartyEmail { get; set; } = string.Empty;
        public string DuplicateCopy { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;

        /// <summary>
        /// With discount structures in sales on, each row with a product and quantity takes the slab
        /// of the chosen structure for its product that is in force on the bill date with the
        /// largest quantity not above the row's: a slab rate sets the row's discount rate, else its
        /// per-quantity discount times the quantity is the row's discount (as on the sales headers).
        /// </summary>
        public void GetDiscRateUsingDiscStructureProperties()
        {
            if (!TalleTor.Constants.LoginUserOptions.EnableDiscStructureInSales || DiscStructure == null || DiscStructure.Id <= 0 || TalleTor.Constants.LoginUserSession._discStructureMstDataList == null)
                return;
            foreach (AccountingPOSBodyDataNew data in _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0 && x.Qty > 0))
            {
                DiscStructureMstData slab = TalleTor.Constants.LoginUserSession._discStructureMstDataList
                    .Where(rd => rd.MstId.Equals(DiscStructure.Id) && rd.ItemId.Equals(data.Product.Id) && rd.EffectiveFrom.Date <= Date.Date && rd.Qty <= data.Qty)
                    .OrderByDescending(rd => rd.Qty).ThenByDescending(rd => rd.EffectiveFrom).FirstOrDefault();
                if (slab == null)
                    continue;
                if (slab.DiscRate > 0)
                    data.DiscRate = slab.DiscRate;
                else
                {
                    data.DiscRate = 0;
                    data.Disc = slab.DiscPerQty * data.Qty;
                }
            }
        }
    }
}
