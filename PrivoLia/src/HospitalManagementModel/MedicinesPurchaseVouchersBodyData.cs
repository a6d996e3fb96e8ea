using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PrivoLia.TransactionsModel;
using PrivoLia.Helpers;
using TalleTor.Constants;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// One line of a hospital medicines purchase voucher or purchase return.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class MedicinesPurchaseVouchersBodyData : INotifyPropertyChanged
    {
        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();

        private HSPMedicinesPurchaseVouchersViewModel _viewModel;

        public ObservableCollection<MedicinesPurchaseVouchersHeaderData> _vendorDataSource = new ObservableCollection<MedicinesPurchaseVouchersHeaderData>();
        public int taxTypeId = 0;
        public CommonMstData vendor = new CommonMstData();

        private decimal acceptedQty = decimal.Zero;
        private int addNewRowInModify = 0;
        private decimal addlCommissionRate = decimal.Zero;
        private decimal addlDisc = decimal.Zero;
        private decimal addlDiscBase = decimal.Zero;
        private decimal addlDiscRate = decimal.Zero;
        private long againstRNo = 0;
        private CommonMstData agent = new CommonMstData();
        private decimal allocatedCharges = decimal.Zero;
        private decimal allocatedChargesInCC = decimal.Zero;
        private decimal allocatedDeduction = decimal.Zero;
        private decimal allocatedDeductionInCC = decimal.Zero;
        private decimal allocatedOtherCost = decimal.Zero;
        private decimal allocatedOtherCostInCC = decimal.Zero;
        private decimal allocatedTaxes = decimal.Zero;
        private decimal allocatedTaxesInCC = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal assValForVAT = decimal.Zero;
        private decimal assValInCC = decimal.Zero;
        private decimal assValPerQty = decimal.Zero;
        private decimal availableQty = decimal.Zero;
        private decimal avgSalesPerDay = decimal.Zero;
        private decimal bED = decimal.Zero;
        private long bEDAccountId = 0;
        private decimal bEDRate = decimal.Zero;
        private ObservableCollection<BranchStockDistributionData> bSDDataSource = new ObservableCollection<BranchStockDistributionData>();
        private decimal balance = decimal.Zero;
        private CommonMstData baseUnit = new CommonMstData();
        private long bodyPendingId = 0;
        private CommonMstData branch = new CommonMstData();
        private CommonMstData brand = new CommonMstData();
        private string broker = string.Empty;
        private decimal cF = decimal.Zero;
        private decimal cST = decimal.Zero;
        private long cSTAccountId = 0;
        private decimal cSTRate = decimal.Zero;
        private CommonMstData category = new CommonMstData();
        private decimal cess = decimal.Zero;
        private long cessAccountId = 0;
        private decimal cessRate = decimal.Zero;
        private CommonMstData color = new CommonMstData();
        private decimal computerReOrderLevel = decimal.Zero;
        private string consignmentNo = string.Empty;
        private CommonMstData contraAccount = new CommonMstData();
        private decimal conversionFreeQty = decimal.Zero;
        private decimal conversionMRP = decimal.Zero;
        private decimal conversionPRate = decimal.Zero;
        private decimal conversionQty = decimal.Zero;
        private decimal conversionRate = decimal.Zero;
        private decimal conversionSalesRate = decimal.Zero;
        private long currencyId = 0;
        private decimal currentRowSoldQty = decimal.Zero;
        private DateTime date = DateTime.Now;
        private string dateAsString = string.Empty;
        private string description = string.Empty;
        private decimal disc = decimal.Zero;
        private decimal discInCC = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private string driver = string.Empty;
        private DateTime dueDate = DateTime.Now;
        private string dueDateAsString = string.Empty;
        private decimal edCess = decimal.Zero;
        private long edCessAccountId = 0;
        private decimal edCessRate = decimal.Zero;
        private decimal editRatioWithVAT = decimal.Zero;
        private decimal editRatioWithoutVAT = decimal.Zero;
        private string errorLabel = string.Empty;
        private decimal exchangeRate = decimal.Zero;
        private CommonMstData executive = new CommonMstData();
        private DateTime expiryDate = DateTime.Now;
        private string expiryDateAsString = string.Empty;
        private string expiryDateAsddMMyyyy = string.Empty;
        private string expiryDateAsyyyyMMdd = string.Empty;
        private string expiryDateString = string.Empty;
        private decimal freeCF = decimal.Zero;
        private decimal freeQty = decimal.Zero;
        private CommonMstData freeUnit = new CommonMstData();
        private decimal gross = decimal.Zero;
        private decimal grossInCC = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private decimal inclAddlDisc = decimal.Zero;
        private decimal inclAddlDiscBase = decimal.Zero;
        private decimal inclDisc = decimal.Zero;
        private decimal inclGross = decimal.Zero;
        private decimal inclTotalDisc = decimal.Zero;
        private string info1 = string.Empty;
        private string info2 = string.Empty;
        private string info3 = string.Empty;
        private string info4 = string.Empty;
        private decimal invQty = decimal.Zero;
        private bool isBarcodeEditable = false;
        private int isFQ = 0;
        private bool isNonInventory = false;
        private long isSerialNoProduct = 0;
        private int isUnique = 0;
        private string lRDateAsString = string.Empty;
        private string lRNo = string.Empty;
        private string lTIContent = string.Empty;
        private decimal landedCostPerUnit = decimal.Zero;
        private decimal landedCostPerUnitInCC = decimal.Zero;
        private string lineInfo = string.Empty;
        private CommonMstData location = new CommonMstData();
        private decimal mRP = decimal.Zero;
        private decimal mRPAmount = decimal.Zero;
        private int manualBarcode = 0;
        private decimal marginPercentage = decimal.Zero;
        private decimal maxLevel = decimal.Zero;
        private decimal minLevel = decimal.Zero;
        private decimal nLC = decimal.Zero;
        private decimal nLCInCC = decimal.Zero;
        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private decimal net = decimal.Zero;
        private decimal netInCC = decimal.Zero;
        private int newProduct = 0;
        private bool onMRP = false;
        private decimal pAVPQty = decimal.Zero;
        private decimal pOQty = decimal.Zero;
        private decimal pRate = decimal.Zero;
        private string partNo2 = string.Empty;
        private CommonMstData party = new CommonMstData();
        private decimal pendingBalanceQty = decimal.Zero;
        private string pendingDate = string.Empty;
        private long pendingId = 0;
        private decimal pendingPRQty = decimal.Zero;
        private decimal pendingQty = decimal.Zero;
        private decimal pendingRaisedQty = decimal.Zero;
        private string pendingRefBillDate = string.Empty;
        private string pendingRefBillNo = string.Empty;
        private int pendingTypeId = 0;
        private DateTime pendingVDate = DateTime.Now;
        private string pendingVDateAsString = string.Empty;
        private string pendingVDateAsddMMyyyy = string.Empty;
        private string pendingVNo = string.Empty;
        private decimal previousQty = decimal.Zero;
        private CommonMstData proCategory = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private CommonMstData productAlias = new CommonMstData();
        private string productGroup = string.Empty;
        private MstType productsGroupMstType = null;
        private decimal profitPerc = decimal.Zero;
        private decimal qty = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private ObservableCollection<RMAData> rMADataSource = new ObservableCollection<RMAData>();
        private int rNo = 0;
        private CommonMstData rack = new CommonMstData();
        private decimal rate = decimal.Zero;
        private decimal ratioWithVAT = decimal.Zero;
        private decimal ratioWithoutVAT = decimal.Zero;
        private decimal reOrderLevel = decimal.Zero;
        private CommonMstData reason = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        private string refBillDateAsString = string.Empty;
        private string refBillNo = string.Empty;
        private decimal rejectedQty = decimal.Zero;
        private string remarks = string.Empty;
        private decimal requisitionQty = decimal.Zero;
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
        private decimal salesDiscAmount = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        private decimal salesRateInCC = decimal.Zero;
        private decimal schemeDiscRate = decimal.Zero;
        private decimal schemeQty = decimal.Zero;
        private CommonMstData size = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private string styleNo = string.Empty;
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData toBranch = new CommonMstData();
        private string toolTip = string.Empty;
        private decimal totalDisc = decimal.Zero;
        private decimal totalValue = decimal.Zero;
        private decimal totalValueInCC = decimal.Zero;
        private decimal totalWeight = decimal.Zero;
        private CommonMstData transferedLocation = new CommonMstData();
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private int uPLUG = 0;
        private CommonMstData unit = new CommonMstData();
        private decimal unitWeight = decimal.Zero;
        private decimal vAT = decimal.Zero;
        private long vATAccountId = 0;
        private decimal vATInCC = decimal.Zero;
        private decimal vATRate = decimal.Zero;
        private decimal validAvailableQty = decimal.Zero;
        private CommonMstData variant = new CommonMstData();
        private string vehicle = string.Empty;
        private CommonMstData _vendor = new CommonMstData();
        private int voucherNo = 0;
        private string voucherSeries = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        private string waybill = string.Empty;

        public MedicinesPurchaseVouchersBodyData(HSPMedicinesPurchaseVouchersViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); }
        }

        public int AddNewRowInModify
        {
            get { return addNewRowInModify; }
            set { addNewRowInModify = value; FirePropertyChanged("AddNewRowInModify"); }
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

        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }

        public decimal AllocatedCharges
        {
            get { return allocatedCharges; }
            set { allocatedCharges = value; FirePropertyChanged("AllocatedCharges"); }
        }

        public decimal AllocatedChargesInCC
        {
            get { return allocatedChargesInCC; }
            set { allocatedChargesInCC = value; FirePropertyChanged("AllocatedChargesInCC"); }
        }

        public decimal AllocatedDeduction
        {
            get { return allocatedDeduction; }
            set { allocatedDeduction = value; FirePropertyChanged("AllocatedDeduction"); }
        }

        public decimal AllocatedDeductionInCC
        {
            get { return allocatedDeductionInCC; }
            set { allocatedDeductionInCC = value; FirePropertyChanged("AllocatedDeductionInCC"); }
        }

        public decimal AllocatedOtherCost
        {
            get { return allocatedOtherCost; }
            set { allocatedOtherCost = value; FirePropertyChanged("AllocatedOtherCost"); }
        }

        public decimal AllocatedOtherCostInCC
        {
            get { return allocatedOtherCostInCC; }
            set { allocatedOtherCostInCC = value; FirePropertyChanged("AllocatedOtherCostInCC"); }
        }

        public decimal AllocatedTaxes
        {
            get { return allocatedTaxes; }
            set { allocatedTaxes = value; FirePropertyChanged("AllocatedTaxes"); }
        }

        public decimal AllocatedTaxesInCC
        {
            get { return allocatedTaxesInCC; }
            set { allocatedTaxesInCC = value; FirePropertyChanged("AllocatedTaxesInCC"); }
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

        public decimal AssValPerQty
        {
            get { return assValPerQty; }
            set { assValPerQty = value; FirePropertyChanged("AssValPerQty"); }
        }

        public decimal AvailableQty
        {
            get { return availableQty; }
            set { availableQty = value; FirePropertyChanged("AvailableQty"); }
        }

        public decimal AvgSalesPerDay
        {
            get { return avgSalesPerDay; }
            set { avgSalesPerDay = value; FirePropertyChanged("AvgSalesPerDay"); }
        }

        public decimal BED
        {
            get { return bED; }
            set { bED = value; FirePropertyChanged("BED"); }
        }

        public long BEDAccountId
        {
            get { return bEDAccountId; }
            set { bEDAccountId = value; FirePropertyChanged("BEDAccountId"); }
        }

        public decimal BEDRate
        {
            get { return bEDRate; }
            set { bEDRate = value; FirePropertyChanged("BEDRate"); }
        }

        public ObservableCollection<BranchStockDistributionData> BSDDataSource
        {
            get { return bSDDataSource; }
            set { bSDDataSource = value; FirePropertyChanged("BSDDataSource"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; FirePropertyChanged("BaseUnit"); }
        }

        public long BodyPendingId
        {
            get { return bodyPendingId; }
            set { bodyPendingId = value; FirePropertyChanged("BodyPendingId"); }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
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

        public decimal ComputerReOrderLevel
        {
            get { return computerReOrderLevel; }
            set { computerReOrderLevel = value; FirePropertyChanged("ComputerReOrderLevel"); }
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

        public decimal ConversionFreeQty
        {
            get { return conversionFreeQty; }
            set { conversionFreeQty = value; FirePropertyChanged("ConversionFreeQty"); }
        }

        public decimal ConversionMRP
        {
            get { return conversionMRP; }
            set { conversionMRP = value; FirePropertyChanged("ConversionMRP"); }
        }

        public decimal ConversionPRate
        {
            get { return conversionPRate; }
            set { conversionPRate = value; FirePropertyChanged("ConversionPRate"); }
        }

        public decimal ConversionQty
        {
            get { return conversionQty; }
            set { conversionQty = value; FirePropertyChanged("ConversionQty"); }
        }

        public decimal ConversionRate
        {
            get { return conversionRate; }
            set { conversionRate = value; FirePropertyChanged("ConversionRate"); }
        }

        public decimal ConversionSalesRate
        {
            get { return conversionSalesRate; }
            set { conversionSalesRate = value; FirePropertyChanged("ConversionSalesRate"); }
        }

        public long CurrencyId
        {
            get { return currencyId; }
            set { currencyId = value; FirePropertyChanged("CurrencyId"); }
        }

        public decimal CurrentRowSoldQty
        {
            get { return currentRowSoldQty; }
            set { currentRowSoldQty = value; FirePropertyChanged("CurrentRowSoldQty"); }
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

        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanged("Driver"); }
        }

        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanged("DueDate"); }
        }

        public string DueDateAsString
        {
            get { return dueDateAsString; }
            set { dueDateAsString = value; FirePropertyChanged("DueDateAsString"); }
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

        public decimal EditRatioWithVAT
        {
            get { return editRatioWithVAT; }
            set { editRatioWithVAT = value; FirePropertyChanged("EditRatioWithVAT"); }
        }

        public decimal EditRatioWithoutVAT
        {
            get { return editRatioWithoutVAT; }
            set { editRatioWithoutVAT = value; FirePropertyChanged("EditRatioWithoutVAT"); }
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

        public CommonMstData FreeUnit
        {
            get { return freeUnit; }
            set { freeUnit = value; FirePropertyChanged("FreeUnit"); }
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

        public string Info1
        {
            get { return info1; }
            set { info1 = value; FirePropertyChanged("Info1"); }
        }

        public string Info2
        {
            get { return info2; }
            set { info2 = value; FirePropertyChanged("Info2"); }
        }

        public string Info3
        {
            get { return info3; }
            set { info3 = value; FirePropertyChanged("Info3"); }
        }

        public string Info4
        {
            get { return info4; }
            set { info4 = value; FirePropertyChanged("Info4"); }
        }

        public decimal InvQty
        {
            get { return invQty; }
            set { invQty = value; FirePropertyChanged("InvQty"); }
        }

        public bool IsBarcodeEditable
        {
            get { return isBarcodeEditable; }
            set { isBarcodeEditable = value; FirePropertyChanged("IsBarcodeEditable"); }
        }

        public int IsFQ
        {
            get { return isFQ; }
            set { isFQ = value; FirePropertyChanged("IsFQ"); }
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

        public string LTIContent
        {
            get { return lTIContent; }
            set { lTIContent = value; FirePropertyChanged("LTIContent"); }
        }

        public decimal LandedCostPerUnit
        {
            get { return landedCostPerUnit; }
            set { landedCostPerUnit = value; FirePropertyChanged("LandedCostPerUnit"); }
        }

        public decimal LandedCostPerUnitInCC
        {
            get { return landedCostPerUnitInCC; }
            set { landedCostPerUnitInCC = value; FirePropertyChanged("LandedCostPerUnitInCC"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanged("Location"); }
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

        public decimal MaxLevel
        {
            get { return maxLevel; }
            set { maxLevel = value; FirePropertyChanged("MaxLevel"); }
        }

        public decimal MinLevel
        {
            get { return minLevel; }
            set { minLevel = value; FirePropertyChanged("MinLevel"); }
        }

        public decimal NLC
        {
            get { return nLC; }
            set { nLC = value; FirePropertyChanged("NLC"); }
        }

        public decimal NLCInCC
        {
            get { return nLCInCC; }
            set { nLCInCC = value; FirePropertyChanged("NLCInCC"); }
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

        public int NewProduct
        {
            get { return newProduct; }
            set { newProduct = value; FirePropertyChanged("NewProduct"); }
        }

        public bool OnMRP
        {
            get { return onMRP; }
            set { onMRP = value; FirePropertyChanged("OnMRP"); }
        }

        public decimal PAVPQty
        {
            get { return pAVPQty; }
            set { pAVPQty = value; FirePropertyChanged("PAVPQty"); }
        }

        public decimal POQty
        {
            get { return pOQty; }
            set { pOQty = value; FirePropertyChanged("POQty"); }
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

        public decimal PendingPRQty
        {
            get { return pendingPRQty; }
            set { pendingPRQty = value; FirePropertyChanged("PendingPRQty"); }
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

        public DateTime PendingVDate
        {
            get { return pendingVDate; }
            set { pendingVDate = value; FirePropertyChanged("PendingVDate"); }
        }

        public string PendingVDateAsString
        {
            get { return pendingVDateAsString; }
            set { pendingVDateAsString = value; FirePropertyChanged("PendingVDateAsString"); }
        }

        public string PendingVDateAsddMMyyyy
        {
            get { return pendingVDateAsddMMyyyy; }
            set { pendingVDateAsddMMyyyy = value; FirePropertyChanged("PendingVDateAsddMMyyyy"); }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanged("PendingVNo"); }
        }

        public decimal PreviousQty
        {
            get { return previousQty; }
            set { previousQty = value; FirePropertyChanged("PreviousQty"); }
        }

        public CommonMstData ProCategory
        {
            get { return proCategory; }
            set { proCategory = value; FirePropertyChanged("ProCategory"); }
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

        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set { productsGroupMstType = value; FirePropertyChanged("ProductsGroupMstType"); }
        }

        public decimal ProfitPerc
        {
            get { return profitPerc; }
            set { profitPerc = value; FirePropertyChanged("ProfitPerc"); }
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

        public decimal ReOrderLevel
        {
            get { return reOrderLevel; }
            set { reOrderLevel = value; FirePropertyChanged("ReOrderLevel"); }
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

        public decimal RequisitionQty
        {
            get { return requisitionQty; }
            set { requisitionQty = value; FirePropertyChanged("RequisitionQty"); }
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

        public decimal SalesDiscAmount
        {
            get { return salesDiscAmount; }
            set { salesDiscAmount = value; FirePropertyChanged("SalesDiscAmount"); }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }

        public decimal SalesRateInCC
        {
            get { return salesRateInCC; }
            set { salesRateInCC = value; FirePropertyChanged("SalesRateInCC"); }
        }

        public decimal SchemeDiscRate
        {
            get { return schemeDiscRate; }
            set { schemeDiscRate = value; FirePropertyChanged("SchemeDiscRate"); }
        }

        public decimal SchemeQty
        {
            get { return schemeQty; }
            set { schemeQty = value; FirePropertyChanged("SchemeQty"); }
        }

        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanged("StorageBin"); }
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

        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; FirePropertyChanged("ToBranch"); }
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

        public decimal TotalValue
        {
            get { return totalValue; }
            set { totalValue = value; FirePropertyChanged("TotalValue"); }
        }

        public decimal TotalValueInCC
        {
            get { return totalValueInCC; }
            set { totalValueInCC = value; FirePropertyChanged("TotalValueInCC"); }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set { totalWeight = value; FirePropertyChanged("TotalWeight"); }
        }

        public CommonMstData TransferedLocation
        {
            get { return transferedLocation; }
            set { transferedLocation = value; FirePropertyChanged("TransferedLocation"); }
        }

        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set { transitBin = value; FirePropertyChanged("TransitBin"); }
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

        public decimal ValidAvailableQty
        {
            get { return validAvailableQty; }
            set { validAvailableQty = value; FirePropertyChanged("ValidAvailableQty"); }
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

        public CommonMstData Vendor
        {
            get { return _vendor; }
            set { _vendor = value; FirePropertyChanged("Vendor"); }
        }

        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; FirePropertyChanged("VoucherSeries"); }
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
        /// The computed re-order level is the average sales per day over the header's stock days,
        /// rounded half away from zero; the re-order level takes it when it is above 0, else 0.
        /// </summary>
        public void SetComputerReOrderLevel()
        {
            ComputerReOrderLevel = Math.Round(AvgSalesPerDay * _viewModel._headerData.StockDays, 0, MidpointRounding.AwayFromZero);
            ReOrderLevel = ComputerReOrderLevel > 0 ? ComputerReOrderLevel : 0;
        }

        /// <summary>
        /// The line's contra account is the product's preferred purchase account when the view
        /// model's contra account list holds it; else the header's contra account, read again
        /// by its id; else an empty account.
        /// </summary>
        public void SetPurchaseAccountWhenProductChanged(ItemPreferencesData preferencesData)
        {
            var account = _viewModel.ContraAccountList.FirstOrDefault(x => x.Id > 0 && x.Id.Equals(preferencesData.PurchaseAccount.BaseData.Id));
            if (account != null)
            {
                ContraAccount = account;
            }
            else if (_viewModel._headerData.ContraAccount.Id > 0)
            {
                ContraAccount = new ListHelper().GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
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
        /// MRP and Rate from the latest entry of the header's price list for this line's unit,
        /// effective on the voucher date (zero without one); DiscRate from that entry, or the
        /// footer's BillDiscRate with CalculateRowWiseBillDiscRateInPurchase.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            ItemRatesData rd = BodyRatesHelper.GetPriceListRate(_mph, Product.Id, unit.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.Date);
            MRP = rd != null ? rd.MRP : 0;
            Rate = rd != null ? rd.Rate : 0;
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                DiscRate = _viewModel._footerData.BillDiscRate;
            else
                DiscRate = rd != null ? rd.DiscRate : 0;
        }

        /// <summary>
        /// Tax rates of the line for the header's tax class on the voucher date (BodyRatesHelper),
        /// with OnMRP and BED from the tax rate record. Taxes that do not post to the purchase
        /// account take their own purchase accounts; else each tax with a rate posts to the line's
        /// contra account.
        /// </summary>
        public void SetTaxRates()
        {
            BodyTaxRates t = BodyRatesHelper.GetTaxRates(_mph, Product, _viewModel._headerData.TaxClass, _viewModel._headerData.Date, grossMinusDisc, qty);
            TalleTor.DataModel.TaxRatesData td = t.TaxRate;
            OnMRP = td != null && td.OnMRP;
            VATRate = t.VATRate;
            CSTRate = t.CSTRate;
            STRate = t.STRate;
            BEDRate = td != null ? td.BEDRate : 0;
            EdCessRate = t.EdCessRate;
            SHEdCessRate = t.SHEdCessRate;
            CessRate = t.CessRate;
            taxTypeId = t.TaxTypeId;
            if (td == null)
                return;
            if (td.DoesNotPostToPurchaseAccount)
            {
                BEDAccountId = td.BEDAccountIdForPurchase;
                STAccountId = td.ServiceTaxAccountIdForPurchase;
                EdCessAccountId = td.EdCessAccountIdForPurchase;
                SHEdCessAccountId = td.SHEdCessAccountIdForPurchase;
                VATAccountId = td.VATAccountIdForPurchase;
                CSTAccountId = td.CSTAccountIdForPurchase;
            }
            else
            {
                if (BEDRate > 0) BEDAccountId = ContraAccount.Id;
                if (STRate > 0) STAccountId = ContraAccount.Id;
                if (EdCessRate > 0) EdCessAccountId = ContraAccount.Id;
                if (SHEdCessRate > 0) SHEdCessAccountId = ContraAccount.Id;
                if (VATRate > 0) VATAccountId = ContraAccount.Id;
                if (CSTRate > 0) CSTAccountId = ContraAccount.Id;
            }
        }

        /// <summary>
        /// On inclusive vouchers the Incl columns hold the amounts without tax (ST, or else BED,
        /// with their cesses, and VAT and CST taken out); else the plain amounts.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                if (Qty > 0)
                {
                    decimal dutyRate = STRate > 0 ? STRate : BEDRate;
                    InclGross = BodyRatesHelper.GetExclusiveAmount(Gross, dutyRate, EdCessRate, SHEdCessRate, VATRate, CSTRate, 0);
                    InclTotalDisc = InclGross - AssVal;
                    InclDisc = Gross > 0 ? InclGross * Disc / Gross : Disc;
                }
            }
            else
            {
                InclGross = Gross;
                InclTotalDisc = Disc;
                InclDisc = Disc;
            }
        }

        /// <summary>
        /// This line's share of the voucher's taxes (AllocatedTaxes): its VAT by quantity when the
        /// product's tax type adds to cost (AddToCost 1), else by gross. Nothing changes while the
        /// voucher has no quantity.
        /// </summary>
        public void OtherCostsTaxesCalculation()
        {
            decimal totalQty = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Qty);
            decimal totalGross = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Gross);
            if (totalQty > 0)
            {
                if (GetAddToCostOfATaxType() == 1)
                    AllocatedTaxes = VAT * Qty / totalQty;
                else
                    AllocatedTaxes = totalGross > 0 ? VAT * Gross / totalGross : 0;
                AllocatedTaxesInCC = _viewModel._headerData.ExchangeRate * AllocatedTaxes;
            }
            _viewModel.UpdateFooterData();
        }

        // AddToCost of the tax type of the product's first tax entry, if the session lists it; else 0.
        private int GetAddToCostOfATaxType()
        {
            var productTaxes = _mph.GetMstTaxesDataByGivenId(Product.Id);
            if (productTaxes == null || productTaxes.Count == 0)
                return 0;
            var taxRate = LoginUserSession._taxRatesDataList.FirstOrDefault(x => x.BaseData.Id.Equals(productTaxes[0].TaxRates.Id));
            if (taxRate == null)
                return 0;
            var addToCost = LoginUserSession._AddToCostTaxTypesList.FirstOrDefault(x => x.Id.Equals(taxRate.TaxTypeId));
            return addToCost != null ? addToCost.AddToCost : 0;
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
