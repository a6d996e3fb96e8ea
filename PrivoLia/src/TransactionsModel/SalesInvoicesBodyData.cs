using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// One line of a sales invoice, also used by deliveries, sales orders and returns.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class SalesInvoicesBodyData : INotifyPropertyChanged
    {
        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();

        private SalesInvoicesViewModel _viewModel;

        public bool isSchemeApply = false;
        public int taxTypeId = 0;

        private decimal acceptedQty = decimal.Zero;
        private decimal addlCommissionRate = decimal.Zero;
        private decimal addlDisc = decimal.Zero;
        private decimal addlDiscBase = decimal.Zero;
        private decimal addlDiscRate = decimal.Zero;
        private long againstRNo = 0;
        private long againstTransId = 0;
        private CommonMstData agent = new CommonMstData();
        private bool applyComboSchemes = false;
        private decimal assVal = decimal.Zero;
        private decimal assValForVAT = decimal.Zero;
        private decimal assValInCC = decimal.Zero;
        private long bEDAccountId = 0;
        private decimal bSchemeDiscRate = decimal.Zero;
        private decimal balance = decimal.Zero;
        private string barcode = string.Empty;
        private decimal billDisc = decimal.Zero;
        private long bodyPendingId = 0;
        private CommonMstData brand = new CommonMstData();
        private string broker = string.Empty;
        private CommonMstData byProduct = new CommonMstData();
        private decimal cF = decimal.Zero;
        private decimal cST = decimal.Zero;
        private long cSTAccountId = 0;
        private decimal cSTRate = decimal.Zero;
        private CommonMstData category = new CommonMstData();
        private decimal cess = decimal.Zero;
        private long cessAccountId = 0;
        private decimal cessRate = decimal.Zero;
        private CommonMstData color = new CommonMstData();
        private string consignmentNo = string.Empty;
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private long currencyId = 0;
        private DateTime date = DateTime.Now;
        private string dateAsyyyyMMdd = string.Empty;
        private DateTime deliveryDate = DateTime.Now;
        private string deliveryDateAsyyyyMMdd = string.Empty;
        private string description = string.Empty;
        private decimal disc = decimal.Zero;
        private decimal discInCC = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private CommonMstData division = new CommonMstData();
        private string driver = string.Empty;
        private string dueDateAsyyyyMMdd = string.Empty;
        private decimal edCess = decimal.Zero;
        private long edCessAccountId = 0;
        private decimal edCessRate = decimal.Zero;
        private string errorLabel = string.Empty;
        private decimal exchangeRate = decimal.Zero;
        private CommonMstData executive = new CommonMstData();
        private DateTime expiryDate = DateTime.Now;
        private string expiryDateAsString = string.Empty;
        private string expiryDateAsddMMyyyy = string.Empty;
        private string expiryDateString = string.Empty;
        private decimal finalAssVal = decimal.Zero;
        private decimal finalVAT = decimal.Zero;
        private decimal freeCF = decimal.Zero;
        private decimal freeQty = decimal.Zero;
        private bool freeQtyGiven = false;
        private CommonMstData freeUnit = new CommonMstData();
        private bool fromAddProductsWindow = false;
        private decimal gMDInCC = decimal.Zero;
        private decimal givenFreeQty = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal grossInCC = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private string hSN = string.Empty;
        private decimal inclAddlDisc = decimal.Zero;
        private decimal inclAddlDiscBase = decimal.Zero;
        private decimal inclDisc = decimal.Zero;
        private decimal inclGross = decimal.Zero;
        private decimal inclTotalDisc = decimal.Zero;
        private decimal invQty = decimal.Zero;
        private bool isComboSchemeApplied = false;
        private bool isNonInventory = false;
        private long isSerialNoProduct = 0;
        private int isUnique = 0;
        private string lRDateAsString = string.Empty;
        private string lRNo = string.Empty;
        private string lineInfo = string.Empty;
        private decimal mAssVal = decimal.Zero;
        private decimal mRP = decimal.Zero;
        private decimal mRPAmount = decimal.Zero;
        private decimal mRPAmountMinusGross = decimal.Zero;
        private decimal mRPMinusRate = decimal.Zero;
        private decimal mVAT = decimal.Zero;
        private int manualBarcode = 0;
        private decimal marginPercentage = decimal.Zero;
        private decimal maxRate = decimal.Zero;
        private decimal minRate = decimal.Zero;
        private decimal nLC = decimal.Zero;
        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private decimal net = decimal.Zero;
        private decimal netInCC = decimal.Zero;
        private decimal pRate = decimal.Zero;
        private string partNo2 = string.Empty;
        private CommonMstData party = new CommonMstData();
        private decimal pendingBalanceQty = decimal.Zero;
        private string pendingDate = string.Empty;
        private long pendingId = 0;
        private decimal pendingQty = decimal.Zero;
        private decimal pendingRaisedQty = decimal.Zero;
        private string pendingRefBillDate = string.Empty;
        private string pendingRefBillNo = string.Empty;
        private int pendingTypeId = 0;
        private string pendingVNo = string.Empty;
        private CommonMstData product = new CommonMstData();
        private CommonMstData productAlias = new CommonMstData();
        private string productGroup = string.Empty;
        private decimal qty = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private int rFM = 0;
        private ObservableCollection<RMAData> rMADataSource = new ObservableCollection<RMAData>();
        private int rNo = 0;
        private CommonMstData rack = new CommonMstData();
        private decimal rate = decimal.Zero;
        private decimal rateMinusDiscPerQty = decimal.Zero;
        private decimal ratioWithVAT = decimal.Zero;
        private decimal ratioWithoutVAT = decimal.Zero;
        private CommonMstData reason = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        private string refBillDateAsString = string.Empty;
        private string refBillNo = string.Empty;
        private decimal rejectedQty = decimal.Zero;
        private string remarks = string.Empty;
        private decimal resQty = decimal.Zero;
        private decimal returnBalance = decimal.Zero;
        private decimal returnQty = decimal.Zero;
        private decimal sHEdCess = decimal.Zero;
        private long sHEdCessAccountId = 0;
        private decimal sHEdCessRate = decimal.Zero;
        private decimal sRate = decimal.Zero;
        private decimal sT = decimal.Zero;
        private long sTAccountId = 0;
        private decimal sTRate = decimal.Zero;
        private decimal saleDiscPercentage = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        private decimal schemeQty = decimal.Zero;
        private int select = 0;
        private int sequence = 0;
        private CommonMstData size = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private string styleNo = string.Empty;
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private long tId = 0;
        private string toolTip = string.Empty;
        private decimal totalDisc = decimal.Zero;
        private decimal totalWeight = decimal.Zero;
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private int uPLUG = 0;
        private CommonMstData unit = new CommonMstData();
        private decimal unitWeight = decimal.Zero;
        private decimal vAT = decimal.Zero;
        private long vATAccountId = 0;
        private decimal vATInCC = decimal.Zero;
        private decimal vATRate = decimal.Zero;
        private CommonMstData variant = new CommonMstData();
        private string vehicle = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        private string waybill = string.Empty;

        public SalesInvoicesBodyData()
        {
        }

        public SalesInvoicesBodyData(SalesInvoicesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); }
        }

        public decimal AddlCommissionRate
        {
            get { return addlCommissionRate; }
            set { addlCommissionRate = value; FirePropertyChanged("AddlCommissionRate"); }
        }

        public decimal AddlDisc
        {
            get { return addlDisc; }
            set { addlDisc = value; FirePropertyChanged("AddlDisc"); }
        }

        public decimal AddlDiscBase
        {
            get { return addlDiscBase; }
            set { addlDiscBase = value; FirePropertyChanged("AddlDiscBase"); }
        }

        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; FirePropertyChanged("AddlDiscRate"); }
        }

        public long AgainstRNo
        {
            get { return againstRNo; }
            set { againstRNo = value; FirePropertyChanged("AgainstRNo"); }
        }

        public long AgainstTransId
        {
            get { return againstTransId; }
            set { againstTransId = value; FirePropertyChanged("AgainstTransId"); }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }

        public bool ApplyComboSchemes
        {
            get { return applyComboSchemes; }
            set { applyComboSchemes = value; FirePropertyChanged("ApplyComboSchemes"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        public decimal AssValForVAT
        {
            get { return assValForVAT; }
            set { assValForVAT = value; FirePropertyChanged("AssValForVAT"); }
        }

        public decimal AssValInCC
        {
            get { return assValInCC; }
            set { assValInCC = value; FirePropertyChanged("AssValInCC"); }
        }

        public long BEDAccountId
        {
            get { return bEDAccountId; }
            set { bEDAccountId = value; FirePropertyChanged("BEDAccountId"); }
        }

        public decimal BSchemeDiscRate
        {
            get { return bSchemeDiscRate; }
            set { bSchemeDiscRate = value; FirePropertyChanged("BSchemeDiscRate"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; FirePropertyChanged("Barcode"); }
        }

        public decimal BillDisc
        {
            get { return billDisc; }
            set { billDisc = value; FirePropertyChanged("BillDisc"); }
        }

        public long BodyPendingId
        {
            get { return bodyPendingId; }
            set { bodyPendingId = value; FirePropertyChanged("BodyPendingId"); }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
        }

        public string Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanged("Broker"); }
        }

        public CommonMstData ByProduct
        {
            get { return byProduct; }
            set { byProduct = value; FirePropertyChanged("ByProduct"); }
        }

        public decimal CF
        {
            get { return cF; }
            set { cF = value; FirePropertyChanged("CF"); }
        }

        public decimal CST
        {
            get { return cST; }
            set { cST = value; FirePropertyChanged("CST"); }
        }

        public long CSTAccountId
        {
            get { return cSTAccountId; }
            set { cSTAccountId = value; FirePropertyChanged("CSTAccountId"); }
        }

        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; FirePropertyChanged("CSTRate"); }
        }

        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }

        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }

        public long CessAccountId
        {
            get { return cessAccountId; }
            set { cessAccountId = value; FirePropertyChanged("CessAccountId"); }
        }

        public decimal CessRate
        {
            get { return cessRate; }
            set { cessRate = value; FirePropertyChanged("CessRate"); }
        }

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        public long CurrencyId
        {
            get { return currencyId; }
            set { currencyId = value; FirePropertyChanged("CurrencyId"); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return dateAsyyyyMMdd; }
            set { dateAsyyyyMMdd = value; FirePropertyChanged("DateAsyyyyMMdd"); }
        }

        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set { deliveryDate = value; FirePropertyChanged("DeliveryDate"); }
        }

        public string DeliveryDateAsyyyyMMdd
        {
            get { return deliveryDateAsyyyyMMdd; }
            set { deliveryDateAsyyyyMMdd = value; FirePropertyChanged("DeliveryDateAsyyyyMMdd"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC"); }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        public CommonMstData Division
        {
            get { return division; }
            set { division = value; FirePropertyChanged("Division"); }
        }

        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanged("Driver"); }
        }

        public string DueDateAsyyyyMMdd
        {
            get { return dueDateAsyyyyMMdd; }
            set { dueDateAsyyyyMMdd = value; FirePropertyChanged("DueDateAsyyyyMMdd"); }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }

        public long EdCessAccountId
        {
            get { return edCessAccountId; }
            set { edCessAccountId = value; FirePropertyChanged("EdCessAccountId"); }
        }

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; FirePropertyChanged("EdCessRate"); }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanged("ExpiryDate"); }
        }

        public string ExpiryDateAsString
        {
            get { return expiryDateAsString; }
            set { expiryDateAsString = value; FirePropertyChanged("ExpiryDateAsString"); }
        }

        public string ExpiryDateAsddMMyyyy
        {
            get { return expiryDateAsddMMyyyy; }
            set { expiryDateAsddMMyyyy = value; FirePropertyChanged("ExpiryDateAsddMMyyyy"); }
        }

        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set { expiryDateString = value; FirePropertyChanged("ExpiryDateString"); }
        }

        public decimal FinalAssVal
        {
            get { return finalAssVal; }
            set { finalAssVal = value; FirePropertyChanged("FinalAssVal"); }
        }

        public decimal FinalVAT
        {
            get { return finalVAT; }
            set { finalVAT = value; FirePropertyChanged("FinalVAT"); }
        }

        public decimal FreeCF
        {
            get { return freeCF; }
            set { freeCF = value; FirePropertyChanged("FreeCF"); }
        }

        public decimal FreeQty
        {
            get { return freeQty; }
            set { freeQty = value; FirePropertyChanged("FreeQty"); }
        }

        public bool FreeQtyGiven
        {
            get { return freeQtyGiven; }
            set { freeQtyGiven = value; FirePropertyChanged("FreeQtyGiven"); }
        }

        public CommonMstData FreeUnit
        {
            get { return freeUnit; }
            set { freeUnit = value; FirePropertyChanged("FreeUnit"); }
        }

        public bool FromAddProductsWindow
        {
            get { return fromAddProductsWindow; }
            set { fromAddProductsWindow = value; FirePropertyChanged("FromAddProductsWindow"); }
        }

        public decimal GMDInCC
        {
            get { return gMDInCC; }
            set { gMDInCC = value; FirePropertyChanged("GMDInCC"); }
        }

        public decimal GivenFreeQty
        {
            get { return givenFreeQty; }
            set { givenFreeQty = value; FirePropertyChanged("GivenFreeQty"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }

        public string HSN
        {
            get { return hSN; }
            set { hSN = value; FirePropertyChanged("HSN"); }
        }

        public decimal InclAddlDisc
        {
            get { return inclAddlDisc; }
            set { inclAddlDisc = value; FirePropertyChanged("InclAddlDisc"); }
        }

        public decimal InclAddlDiscBase
        {
            get { return inclAddlDiscBase; }
            set { inclAddlDiscBase = value; FirePropertyChanged("InclAddlDiscBase"); }
        }

        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; FirePropertyChanged("InclDisc"); }
        }

        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanged("InclGross"); }
        }

        public decimal InclTotalDisc
        {
            get { return inclTotalDisc; }
            set { inclTotalDisc = value; FirePropertyChanged("InclTotalDisc"); }
        }

        public decimal InvQty
        {
            get { return invQty; }
            set { invQty = value; FirePropertyChanged("InvQty"); }
        }

        public bool IsComboSchemeApplied
        {
            get { return isComboSchemeApplied; }
            set { isComboSchemeApplied = value; FirePropertyChanged("IsComboSchemeApplied"); }
        }

        public bool IsNonInventory
        {
            get { return isNonInventory; }
            set { isNonInventory = value; FirePropertyChanged("IsNonInventory"); }
        }

        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set { isSerialNoProduct = value; FirePropertyChanged("IsSerialNoProduct"); }
        }

        public int IsUnique
        {
            get { return isUnique; }
            set { isUnique = value; FirePropertyChanged("IsUnique"); }
        }

        public string LRDateAsString
        {
            get { return lRDateAsString; }
            set { lRDateAsString = value; FirePropertyChanged("LRDateAsString"); }
        }

        public string LRNo
        {
            get { return lRNo; }
            set { lRNo = value; FirePropertyChanged("LRNo"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public decimal MAssVal
        {
            get { return mAssVal; }
            set { mAssVal = value; FirePropertyChanged("MAssVal"); }
        }

        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; FirePropertyChanged("MRP"); }
        }

        public decimal MRPAmount
        {
            get { return mRPAmount; }
            set { mRPAmount = value; FirePropertyChanged("MRPAmount"); }
        }

        public decimal MRPAmountMinusGross
        {
            get { return mRPAmountMinusGross; }
            set { mRPAmountMinusGross = value; FirePropertyChanged("MRPAmountMinusGross"); }
        }

        public decimal MRPMinusRate
        {
            get { return mRPMinusRate; }
            set { mRPMinusRate = value; FirePropertyChanged("MRPMinusRate"); }
        }

        public decimal MVAT
        {
            get { return mVAT; }
            set { mVAT = value; FirePropertyChanged("MVAT"); }
        }

        public int ManualBarcode
        {
            get { return manualBarcode; }
            set { manualBarcode = value; FirePropertyChanged("ManualBarcode"); }
        }

        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set { marginPercentage = value; FirePropertyChanged("MarginPercentage"); }
        }

        public decimal MaxRate
        {
            get { return maxRate; }
            set { maxRate = value; FirePropertyChanged("MaxRate"); }
        }

        public decimal MinRate
        {
            get { return minRate; }
            set { minRate = value; FirePropertyChanged("MinRate"); }
        }

        public decimal NLC
        {
            get { return nLC; }
            set { nLC = value; FirePropertyChanged("NLC"); }
        }

        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; FirePropertyChanged("Narration1"); }
        }

        public string Narration4
        {
            get { return narration4; }
            set { narration4 = value; FirePropertyChanged("Narration4"); }
        }

        public string Narration5
        {
            get { return narration5; }
            set { narration5 = value; FirePropertyChanged("Narration5"); }
        }

        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }

        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }

        public CommonMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }

        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty"); }
        }

        public string PendingDate
        {
            get { return pendingDate; }
            set { pendingDate = value; FirePropertyChanged("PendingDate"); }
        }

        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }

        public decimal PendingQty
        {
            get { return pendingQty; }
            set { pendingQty = value; FirePropertyChanged("PendingQty"); }
        }

        public decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set { pendingRaisedQty = value; FirePropertyChanged("PendingRaisedQty"); }
        }

        public string PendingRefBillDate
        {
            get { return pendingRefBillDate; }
            set { pendingRefBillDate = value; FirePropertyChanged("PendingRefBillDate"); }
        }

        public string PendingRefBillNo
        {
            get { return pendingRefBillNo; }
            set { pendingRefBillNo = value; FirePropertyChanged("PendingRefBillNo"); }
        }

        public int PendingTypeId
        {
            get { return pendingTypeId; }
            set { pendingTypeId = value; FirePropertyChanged("PendingTypeId"); }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanged("PendingVNo"); }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public CommonMstData ProductAlias
        {
            get { return productAlias; }
            set { productAlias = value; FirePropertyChanged("ProductAlias"); }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }

        public int RFM
        {
            get { return rFM; }
            set { rFM = value; FirePropertyChanged("RFM"); }
        }

        public ObservableCollection<RMAData> RMADataSource
        {
            get { return rMADataSource; }
            set { rMADataSource = value; FirePropertyChanged("RMADataSource"); }
        }

        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanged("RNo"); }
        }

        public CommonMstData Rack
        {
            get { return rack; }
            set { rack = value; FirePropertyChanged("Rack"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        public decimal RateMinusDiscPerQty
        {
            get { return rateMinusDiscPerQty; }
            set { rateMinusDiscPerQty = value; FirePropertyChanged("RateMinusDiscPerQty"); }
        }

        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; FirePropertyChanged("RatioWithVAT"); }
        }

        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set { ratioWithoutVAT = value; FirePropertyChanged("RatioWithoutVAT"); }
        }

        public CommonMstData Reason
        {
            get { return reason; }
            set { reason = value; FirePropertyChanged("Reason"); }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public string RefBillDateAsString
        {
            get { return refBillDateAsString; }
            set { refBillDateAsString = value; FirePropertyChanged("RefBillDateAsString"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set { rejectedQty = value; FirePropertyChanged("RejectedQty"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public decimal ResQty
        {
            get { return resQty; }
            set { resQty = value; FirePropertyChanged("ResQty"); }
        }

        public decimal ReturnBalance
        {
            get { return returnBalance; }
            set { returnBalance = value; FirePropertyChanged("ReturnBalance"); }
        }

        public decimal ReturnQty
        {
            get { return returnQty; }
            set { returnQty = value; FirePropertyChanged("ReturnQty"); }
        }

        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set { sHEdCess = value; FirePropertyChanged("SHEdCess"); }
        }

        public long SHEdCessAccountId
        {
            get { return sHEdCessAccountId; }
            set { sHEdCessAccountId = value; FirePropertyChanged("SHEdCessAccountId"); }
        }

        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set { sHEdCessRate = value; FirePropertyChanged("SHEdCessRate"); }
        }

        public decimal SRate
        {
            get { return sRate; }
            set { sRate = value; FirePropertyChanged("SRate"); }
        }

        public decimal ST
        {
            get { return sT; }
            set { sT = value; FirePropertyChanged("ST"); }
        }

        public long STAccountId
        {
            get { return sTAccountId; }
            set { sTAccountId = value; FirePropertyChanged("STAccountId"); }
        }

        public decimal STRate
        {
            get { return sTRate; }
            set { sTRate = value; FirePropertyChanged("STRate"); }
        }

        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set { saleDiscPercentage = value; FirePropertyChanged("SaleDiscPercentage"); }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }

        public decimal SchemeQty
        {
            get { return schemeQty; }
            set { schemeQty = value; FirePropertyChanged("SchemeQty"); }
        }

        public int Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }

        public int Sequence
        {
            get { return sequence; }
            set { sequence = value; FirePropertyChanged("Sequence"); }
        }

        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        public CommonMstData Style
        {
            get { return style; }
            set { style = value; FirePropertyChanged("Style"); }
        }

        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanged("StyleNo"); }
        }

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }

        public CommonMstData SubType
        {
            get { return subType; }
            set { subType = value; FirePropertyChanged("SubType"); }
        }

        public long TId
        {
            get { return tId; }
            set { tId = value; FirePropertyChanged("TId"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public decimal TotalDisc
        {
            get { return totalDisc; }
            set { totalDisc = value; FirePropertyChanged("TotalDisc"); }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set { totalWeight = value; FirePropertyChanged("TotalWeight"); }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; FirePropertyChanged("Transporter"); }
        }

        public CommonMstData Type
        {
            get { return type; }
            set { type = value; FirePropertyChanged("Type"); }
        }

        public int UPLUG
        {
            get { return uPLUG; }
            set { uPLUG = value; FirePropertyChanged("UPLUG"); }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
        }

        public decimal UnitWeight
        {
            get { return unitWeight; }
            set { unitWeight = value; FirePropertyChanged("UnitWeight"); }
        }

        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; FirePropertyChanged("VAT"); }
        }

        public long VATAccountId
        {
            get { return vATAccountId; }
            set { vATAccountId = value; FirePropertyChanged("VATAccountId"); }
        }

        public decimal VATInCC
        {
            get { return vATInCC; }
            set { vATInCC = value; FirePropertyChanged("VATInCC"); }
        }

        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; FirePropertyChanged("VATRate"); }
        }

        public CommonMstData Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanged("Vehicle"); }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanged("Waybill"); }
        }

        /// <summary>
        /// Barcode products use the same lookup as any other product.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
        }

        /// <summary>
        /// The reserved quantity of the product in the storage bin; 0 when product or bin is not set.
        /// </summary>
        public decimal GetResQtyByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            return _mph.GetProductMstResQtyDataByGivenId(givenProduct.Id, storageBinId);
        }

        /// <summary>
        /// The line's contra account is the product's preferred sales account when the view
        /// model's contra account list holds it; else the header's contra account; else an empty
        /// account.
        /// </summary>
        public void SetSalesAccountWhenProductChanged(ItemPreferencesData preferencesData)
        {
            var account = _viewModel.ContraAccountList.FirstOrDefault(x => x.Id > 0 && x.Id.Equals(preferencesData.SalesAccount.BaseData.Id));
            if (account != null)
            {
                ContraAccount = account;
            }
            else if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                ContraAccount = _viewModel._headerData.ContraAccount;
            }
            else
            {
                ContraAccount = new CommonMstData();
            }
        }

        /// <summary>
        /// The balance of the first row of the product's balances that matches branch, location and bin;
        /// 0 when one of the ids is not set or no row matches.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                var balances = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (balances != null)
                {
                    var rows = balances.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (rows.Count > 0)
                    {
                        return rows[0].Balance;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// The quantity of the product that can still be returned from the given bin: sold through
        /// sales invoices less what this menu item has taken back.
        /// </summary>
        public decimal GetBarcodeProductReturnBalanceByBranchAndLocation(long binId, CommonMstData givenProduct)
        {
            return GetReturnBalance(binId, givenProduct, TalleTor.LandevelEnums.MenuItemId.SalesInvoices);
        }

        /// <summary>
        /// The same for delivery returns: delivered through delivery challans less what this menu
        /// item has taken back.
        /// </summary>
        public decimal GetBarcodeProductReturnBalanceByBranchAndLocationForDeliveryReturns(long binId, CommonMstData givenProduct)
        {
            return GetReturnBalance(binId, givenProduct, TalleTor.LandevelEnums.MenuItemId.DeliveryChallan);
        }

        private decimal GetReturnBalance(long binId, CommonMstData givenProduct, TalleTor.LandevelEnums.MenuItemId invoiceMenu)
        {
            if (givenProduct.Id > 0 && binId > 0)
                return _mph.GetProductMstReturnBalanceDataByGivenIdAndBinId(givenProduct.Id, binId, Convert.ToInt32(invoiceMenu), _viewModel._menuItemId);
            return 0;
        }

        /// <summary>
        /// MRP, rates, NLC and DiscRate from the latest entry of the header's price list for this
        /// line's unit, effective on the invoice date; zero when there is none.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            ItemRatesData rd = GetPriceListRate();
            MRP = rd != null ? rd.MRP : 0;
            MinRate = rd != null ? rd.MinRate : 0;
            Rate = rd != null ? rd.Rate : 0;
            MaxRate = rd != null ? rd.MaxRate : 0;
            NLC = rd != null ? rd.NLC : 0;
            DiscRate = rd != null ? rd.DiscRate : 0;
        }

        /// <summary>
        /// Fallback when no discount structure slab matches: DiscRate from the price list entry.
        /// </summary>
        public void SetDiscRateInDiscStructure()
        {
            ItemRatesData rd = GetPriceListRate();
            DiscRate = rd != null ? rd.DiscRate : 0;
        }

        /// <summary>
        /// Drops what a discount structure set on the line (rates, discount per quantity).
        /// </summary>
        public void SetBarcodeDiscStructureClear()
        {
            DiscRate = 0;
            AddlDiscRate = 0;
            Disc = 0;
            RateMinusDiscPerQty = Rate;
        }

        private ItemRatesData GetPriceListRate()
        {
            return PrivoLia.Helpers.BodyRatesHelper.GetPriceListRate(_mph, Product.Id, unit.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.Date);
        }

        /// <summary>
        /// Tax rates of the line for the header's tax class on the invoice date (BodyRatesHelper).
        /// </summary>
        public void SetTaxRates()
        {
            PrivoLia.Helpers.BodyTaxRates t = PrivoLia.Helpers.BodyRatesHelper.GetTaxRates(_mph, Product, _viewModel._headerData.TaxClass, _viewModel._headerData.Date, grossMinusDisc, qty);
            VATRate = t.VATRate;
            CSTRate = t.CSTRate;
            STRate = t.STRate;
            EdCessRate = t.EdCessRate;
            SHEdCessRate = t.SHEdCessRate;
            CessRate = t.CessRate;
            taxTypeId = t.TaxTypeId;
        }

        /// <summary>
        /// InclGross is gross without tax on inclusive invoices and plain gross otherwise.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                if (qty > 0)
                    InclGross = PrivoLia.Helpers.BodyRatesHelper.GetExclusiveAmount(gross, sTRate, edCessRate, sHEdCessRate, vATRate, cSTRate, cessRate);
            }
            else
            {
                InclGross = gross;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
