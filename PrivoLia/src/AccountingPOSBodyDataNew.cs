using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PrivoLia.TransactionsModel;
using PrivoLia.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// One line of a point-of-sale bill on the newer POS screen.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class AccountingPOSBodyDataNew : INotifyPropertyChanged
    {
        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();

        private AccountingPOSViewModelNew _viewModel;

        public int taxTypeId = 0;

        private decimal acceptedQty = decimal.Zero;
        private decimal addlComm = decimal.Zero;
        private decimal addlCommissionRate = decimal.Zero;
        private decimal addlDisc = decimal.Zero;
        private decimal addlDiscRate = decimal.Zero;
        private long againstRNo = 0;
        private decimal amountSaved = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal assValInCC = decimal.Zero;
        private decimal availableQty = decimal.Zero;
        private decimal bSchemeDiscRate = decimal.Zero;
        private decimal balance = decimal.Zero;
        private string barcode = string.Empty;
        private decimal billDisc = decimal.Zero;
        private decimal billDiscAfterNet = decimal.Zero;
        private decimal billDiscAfterNetInCC = decimal.Zero;
        private decimal billDiscAfterNetPerQty = decimal.Zero;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData byProduct = new CommonMstData();
        private decimal cF = decimal.Zero;
        private decimal cST = decimal.Zero;
        private long cSTAccountId = 0;
        private decimal cSTInCC = decimal.Zero;
        private decimal cSTRate = decimal.Zero;
        private CommonMstData category = new CommonMstData();
        private decimal cess = decimal.Zero;
        private long cessAccountId = 0;
        private decimal cessRate = decimal.Zero;
        private CommonMstData color = new CommonMstData();
        private string consignmentNo = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private DateTime date = DateTime.Now;
        private string dateAsString = string.Empty;
        private string dateAsyyyyMMdd = string.Empty;
        private string description = string.Empty;
        private decimal disc = decimal.Zero;
        private decimal discInCC = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private string eANCode = string.Empty;
        private decimal edCess = decimal.Zero;
        private decimal edCessRate = decimal.Zero;
        private string errorLabel = string.Empty;
        private decimal exchangeRate = decimal.Zero;
        private CommonMstData executive = new CommonMstData();
        private DateTime expiryDate = DateTime.Now;
        private string expiryDateAsString = string.Empty;
        private string expiryDateAsddMMyyyy = string.Empty;
        private string expiryDateAsyyyyMMdd = string.Empty;
        private string expiryDateString = string.Empty;
        private decimal finalNet = decimal.Zero;
        private decimal finalNetInCC = decimal.Zero;
        private bool freeQtyGiven = false;
        private decimal gMDInCC = decimal.Zero;
        private ObservableCollection<AccountingGiftProductsBodyData> giftDataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
        private decimal givenFreeQty = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal grossInCC = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private decimal grossPlusTaxes = decimal.Zero;
        private decimal inclGross = decimal.Zero;
        private bool isNonInventory = false;
        private long isSerialNoProduct = 0;
        private string lineInfo = string.Empty;
        private decimal mRP = decimal.Zero;
        private decimal mRPAmount = decimal.Zero;
        private decimal mRPAmountMinusGross = decimal.Zero;
        private decimal mRPMinusRate = decimal.Zero;
        private decimal margin = decimal.Zero;
        private decimal marginPercentage = decimal.Zero;
        private decimal maxRate = decimal.Zero;
        private decimal minRate = decimal.Zero;
        private decimal nLC = decimal.Zero;
        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private decimal net = decimal.Zero;
        private decimal netInCC = decimal.Zero;
        private decimal pAVPQty = decimal.Zero;
        private string pLUCode = string.Empty;
        private decimal pRate = decimal.Zero;
        private string partNo2 = string.Empty;
        private CommonMstData party = new CommonMstData();
        private decimal pendingBalanceQty = decimal.Zero;
        private string pendingDate = string.Empty;
        private long pendingId = 0;
        private string pendingOrderDate = string.Empty;
        private string pendingOrderRefBillDate = string.Empty;
        private string pendingOrderRefBillNo = string.Empty;
        private string pendingOrderVNo = string.Empty;
        private decimal pendingQty = decimal.Zero;
        private decimal pendingRaisedQty = decimal.Zero;
        private string pendingRefBillDate = string.Empty;
        private string pendingRefBillNo = string.Empty;
        private int pendingTypeId = 0;
        private string pendingVNo = string.Empty;
        private CommonMstData product = new CommonMstData();
        private string productGroup = string.Empty;
        private decimal purchaseRate = decimal.Zero;
        private decimal qty = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private int rFM = 0;
        private ObservableCollection<RMAData> rMADataSource = new ObservableCollection<RMAData>();
        private int rNo = 0;
        private CommonMstData rack = new CommonMstData();
        private decimal rate = decimal.Zero;
        private decimal ratioWithVAT = decimal.Zero;
        private decimal ratioWithoutVAT = decimal.Zero;
        private CommonMstData reason = new CommonMstData();
        private string refBillNo = string.Empty;
        private int refProductRNo = 0;
        private decimal rejectedQty = decimal.Zero;
        private decimal returnBalance = decimal.Zero;
        private decimal returnQty = decimal.Zero;
        private decimal sHEdCessRate = decimal.Zero;
        private string sKUCode = string.Empty;
        private decimal sRate = decimal.Zero;
        private decimal sT = decimal.Zero;
        private long sTAccountId = 0;
        private decimal sTRate = decimal.Zero;
        private decimal saleDiscPercentage = decimal.Zero;
        private CommonMstData salesAccount = new CommonMstData();
        private decimal salesRate = decimal.Zero;
        private CommonMstData scheme = new CommonMstData();
        private decimal schemeQty = decimal.Zero;
        private MstType schemeType = new MstType();
        private CommonMstData size = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private string styleNo = string.Empty;
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private decimal tempFreeQty = decimal.Zero;
        private decimal temporaryDiscRate = decimal.Zero;
        private string toolTip = string.Empty;
        private decimal totalDisc = decimal.Zero;
        private long transId = 0;
        private CommonMstData type = new CommonMstData();
        private int uPLUG = 0;
        private CommonMstData unit = new CommonMstData();
        private decimal vAT = decimal.Zero;
        private long vATAccountId = 0;
        private decimal vATInCC = decimal.Zero;
        private decimal vATRate = decimal.Zero;
        private CommonMstData variant = new CommonMstData();
        private string voucherNo = string.Empty;

        public AccountingPOSBodyDataNew()
        {
        }

        public AccountingPOSBodyDataNew(AccountingPOSViewModelNew viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); }
        }

        public decimal AddlComm
        {
            get { return addlComm; }
            set { addlComm = value; FirePropertyChanged("AddlComm"); }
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

        public decimal AmountSaved
        {
            get { return amountSaved; }
            set { amountSaved = value; FirePropertyChanged("AmountSaved"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        public decimal AssValInCC
        {
            get { return assValInCC; }
            set { assValInCC = value; FirePropertyChanged("AssValInCC"); }
        }

        public decimal AvailableQty
        {
            get { return availableQty; }
            set { availableQty = value; FirePropertyChanged("AvailableQty"); }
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

        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set { billDiscAfterNet = value; FirePropertyChanged("BillDiscAfterNet"); }
        }

        public decimal BillDiscAfterNetInCC
        {
            get { return billDiscAfterNetInCC; }
            set { billDiscAfterNetInCC = value; FirePropertyChanged("BillDiscAfterNetInCC"); }
        }

        public decimal BillDiscAfterNetPerQty
        {
            get { return billDiscAfterNetPerQty; }
            set { billDiscAfterNetPerQty = value; FirePropertyChanged("BillDiscAfterNetPerQty"); }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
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

        public decimal CSTInCC
        {
            get { return cSTInCC; }
            set { cSTInCC = value; FirePropertyChanged("CSTInCC"); }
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

        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public string DateAsString
        {
            get { return dateAsString; }
            set { dateAsString = value; FirePropertyChanged("DateAsString"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return dateAsyyyyMMdd; }
            set { dateAsyyyyMMdd = value; FirePropertyChanged("DateAsyyyyMMdd"); }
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

        public string EANCode
        {
            get { return eANCode; }
            set { eANCode = value; FirePropertyChanged("EANCode"); }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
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

        public string ExpiryDateAsyyyyMMdd
        {
            get { return expiryDateAsyyyyMMdd; }
            set { expiryDateAsyyyyMMdd = value; FirePropertyChanged("ExpiryDateAsyyyyMMdd"); }
        }

        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set { expiryDateString = value; FirePropertyChanged("ExpiryDateString"); }
        }

        public decimal FinalNet
        {
            get { return finalNet; }
            set { finalNet = value; FirePropertyChanged("FinalNet"); }
        }

        public decimal FinalNetInCC
        {
            get { return finalNetInCC; }
            set { finalNetInCC = value; FirePropertyChanged("FinalNetInCC"); }
        }

        public bool FreeQtyGiven
        {
            get { return freeQtyGiven; }
            set { freeQtyGiven = value; FirePropertyChanged("FreeQtyGiven"); }
        }

        public decimal GMDInCC
        {
            get { return gMDInCC; }
            set { gMDInCC = value; FirePropertyChanged("GMDInCC"); }
        }

        public ObservableCollection<AccountingGiftProductsBodyData> GiftDataSource
        {
            get { return giftDataSource; }
            set { giftDataSource = value; FirePropertyChanged("GiftDataSource"); }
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

        public decimal GrossPlusTaxes
        {
            get { return grossPlusTaxes; }
            set { grossPlusTaxes = value; FirePropertyChanged("GrossPlusTaxes"); }
        }

        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanged("InclGross"); }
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

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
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

        public decimal Margin
        {
            get { return margin; }
            set { margin = value; FirePropertyChanged("Margin"); }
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

        public decimal PAVPQty
        {
            get { return pAVPQty; }
            set { pAVPQty = value; FirePropertyChanged("PAVPQty"); }
        }

        public string PLUCode
        {
            get { return pLUCode; }
            set { pLUCode = value; FirePropertyChanged("PLUCode"); }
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

        public string PendingOrderDate
        {
            get { return pendingOrderDate; }
            set { pendingOrderDate = value; FirePropertyChanged("PendingOrderDate"); }
        }

        public string PendingOrderRefBillDate
        {
            get { return pendingOrderRefBillDate; }
            set { pendingOrderRefBillDate = value; FirePropertyChanged("PendingOrderRefBillDate"); }
        }

        public string PendingOrderRefBillNo
        {
            get { return pendingOrderRefBillNo; }
            set { pendingOrderRefBillNo = value; FirePropertyChanged("PendingOrderRefBillNo"); }
        }

        public string PendingOrderVNo
        {
            get { return pendingOrderVNo; }
            set { pendingOrderVNo = value; FirePropertyChanged("PendingOrderVNo"); }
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

        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        public decimal PurchaseRate
        {
            get { return purchaseRate; }
            set { purchaseRate = value; FirePropertyChanged("PurchaseRate"); }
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

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public int RefProductRNo
        {
            get { return refProductRNo; }
            set { refProductRNo = value; FirePropertyChanged("RefProductRNo"); }
        }

        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set { rejectedQty = value; FirePropertyChanged("RejectedQty"); }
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

        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set { sHEdCessRate = value; FirePropertyChanged("SHEdCessRate"); }
        }

        public string SKUCode
        {
            get { return sKUCode; }
            set { sKUCode = value; FirePropertyChanged("SKUCode"); }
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

        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set { salesAccount = value; FirePropertyChanged("SalesAccount"); }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }

        public CommonMstData Scheme
        {
            get { return scheme; }
            set { scheme = value; FirePropertyChanged("Scheme"); }
        }

        public decimal SchemeQty
        {
            get { return schemeQty; }
            set { schemeQty = value; FirePropertyChanged("SchemeQty"); }
        }

        public MstType SchemeType
        {
            get { return schemeType; }
            set { schemeType = value; FirePropertyChanged("SchemeType"); }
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

        public decimal TempFreeQty
        {
            get { return tempFreeQty; }
            set { tempFreeQty = value; FirePropertyChanged("TempFreeQty"); }
        }

        public decimal TemporaryDiscRate
        {
            get { return temporaryDiscRate; }
            set { temporaryDiscRate = value; FirePropertyChanged("TemporaryDiscRate"); }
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

        public long TransId
        {
            get { return transId; }
            set { transId = value; FirePropertyChanged("TransId"); }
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

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        /// <summary>
        /// Barcode products use the same lookup as any other product.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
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
        /// MRP, rates, NLC and DiscRate from the latest entry of the header's price list for this
        /// line's unit, effective on the bill date; zero when there is none.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            ItemRatesData rd = BodyRatesHelper.GetPriceListRate(_mph, Product.Id, unit.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.Date);
            MRP = rd != null ? rd.MRP : 0;
            MinRate = rd != null ? rd.MinRate : 0;
            Rate = rd != null ? rd.Rate : 0;
            MaxRate = rd != null ? rd.MaxRate : 0;
            NLC = rd != null ? rd.NLC : 0;
            DiscRate = rd != null ? rd.DiscRate : 0;
        }

        /// <summary>
        /// Tax rates of the line for the header's tax class on the bill date (BodyRatesHelper).
        /// </summary>
        public void SetTaxRates()
        {
            BodyTaxRates t = BodyRatesHelper.GetTaxRates(_mph, Product, _viewModel._headerData.TaxClass, _viewModel._headerData.Date, grossMinusDisc, qty);
            VATRate = t.VATRate;
            CSTRate = t.CSTRate;
            STRate = t.STRate;
            EdCessRate = t.EdCessRate;
            SHEdCessRate = t.SHEdCessRate;
            CessRate = t.CessRate;
            taxTypeId = t.TaxTypeId;
        }

        /// <summary>
        /// InclGross is gross without tax on inclusive bills and plain gross otherwise.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._summaryData.Inclusive)
            {
                if (qty > 0)
                    InclGross = BodyRatesHelper.GetExclusiveAmount(gross, sTRate, edCessRate, sHEdCessRate, vATRate, cSTRate, cessRate);
            }
            else
            {
                InclGross = gross;
            }
        }

        /// <summary>Set on the lines a combo scheme counts; IsComboSchemeApplied once its discount is given.</summary>
        public bool ApplyComboSchemes { get; set; }
        public bool IsComboSchemeApplied { get; set; }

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
