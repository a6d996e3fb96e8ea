using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// One line of a production purchase voucher.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class ProductioPurchaseBodyData : INotifyPropertyChanged
    {
        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();

        private ProductionPurchaseViewModel _viewModel;

        public ObservableCollection<ProductionFENTAZAPurchaseHeaderData> _vendorDataSource = new ObservableCollection<ProductionFENTAZAPurchaseHeaderData>();

        private decimal aVForED = decimal.Zero;
        private decimal aVForVAT = decimal.Zero;
        private decimal acceptedQty = decimal.Zero;
        private decimal addTradeDisc = decimal.Zero;
        private decimal addlDisc = decimal.Zero;
        private decimal addlDiscRate = decimal.Zero;
        private decimal addlDuty = decimal.Zero;
        private long addlDutyAccountId = 0;
        private decimal addlDutyRate = decimal.Zero;
        private decimal allocatedCharges = decimal.Zero;
        private decimal allocatedChargesInCC = decimal.Zero;
        private decimal allocatedDeduction = decimal.Zero;
        private decimal allocatedDeductionInCC = decimal.Zero;
        private decimal allocatedOtherCost = decimal.Zero;
        private decimal allocatedOtherCostInCC = decimal.Zero;
        private decimal allocatedTaxes = decimal.Zero;
        private decimal allocatedTaxesInCC = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal assValInCC = decimal.Zero;
        private decimal avgPrice = decimal.Zero;
        private decimal avgSalesPerDay = decimal.Zero;
        private decimal bED = decimal.Zero;
        private long bEDAccountId = 0;
        private decimal bEDRate = decimal.Zero;
        private decimal balAddTradeDisc = decimal.Zero;
        private decimal balLoyaltyBonus = decimal.Zero;
        private decimal balMonthlyDisc = decimal.Zero;
        private decimal balMouQtrlyDisc = decimal.Zero;
        private decimal balMouYearlyDisc = decimal.Zero;
        private decimal balOtherDisc = decimal.Zero;
        private decimal balQtyDisc = decimal.Zero;
        private decimal balQuaterlyDisc = decimal.Zero;
        private decimal balRegionalDisc = decimal.Zero;
        private decimal balSpecialDisc = decimal.Zero;
        private decimal balULBDisc = decimal.Zero;
        private decimal balYearlyDisc = decimal.Zero;
        private decimal balance = decimal.Zero;
        private decimal cF = decimal.Zero;
        private decimal cST = decimal.Zero;
        private long cSTAccountId = 0;
        private decimal cSTRate = decimal.Zero;
        private bool cancel = false;
        private decimal cancelQty = decimal.Zero;
        private decimal cenvat = decimal.Zero;
        private CommonMstData color = new CommonMstData();
        private decimal computerReOrderLevel = decimal.Zero;
        private int confirmOrder = 0;
        private CommonMstData contraAccount = new CommonMstData();
        private decimal customsDuty = decimal.Zero;
        private long customsDutyAccountId = 0;
        private decimal customsDutyRate = decimal.Zero;
        private DateTime deliveryDate = DateTime.Now;
        private string deliveryDateAsString = string.Empty;
        private decimal disc = decimal.Zero;
        private decimal discInCC = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private DateTime dueDate = DateTime.Now;
        private string dueDateAsString = string.Empty;
        private decimal eDM = decimal.Zero;
        private decimal eDMRate = decimal.Zero;
        private decimal edCess = decimal.Zero;
        private long edCessAccountId = 0;
        private decimal edCessRate = decimal.Zero;
        private DateTime enquiryDate = DateTime.Now;
        private string enquiryDateAsString = string.Empty;
        private string enquiryNo = string.Empty;
        private CommonMstData executive = new CommonMstData();
        private decimal freightAmount = decimal.Zero;
        private CommonMstData grade = new CommonMstData();
        private decimal gross = decimal.Zero;
        private decimal grossInCC = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private decimal invAddTradeDisc = decimal.Zero;
        private decimal invLoyaltyBonus = decimal.Zero;
        private decimal invMonthlyDisc = decimal.Zero;
        private decimal invMouQtrlyDisc = decimal.Zero;
        private decimal invMouYearlyDisc = decimal.Zero;
        private decimal invOtherDisc = decimal.Zero;
        private decimal invQtyDisc = decimal.Zero;
        private decimal invQuaterlyDisc = decimal.Zero;
        private decimal invRegionalDisc = decimal.Zero;
        private decimal invSpecialDisc = decimal.Zero;
        private decimal invULBDisc = decimal.Zero;
        private decimal invYearlyDisc = decimal.Zero;
        private decimal lWAC = decimal.Zero;
        private decimal lWC = decimal.Zero;
        private decimal landedCost = decimal.Zero;
        private decimal landedCostPerUnit = decimal.Zero;
        private decimal landedCostPerUnitInCC = decimal.Zero;
        private decimal lastPurchasePrice = decimal.Zero;
        private string lineInfo = string.Empty;
        private CommonMstData location = new CommonMstData();
        private decimal loyaltyBonus = decimal.Zero;
        private decimal mRP = decimal.Zero;
        private decimal mRPAmount = decimal.Zero;
        private decimal monthlyDisc = decimal.Zero;
        private decimal mouQtrlyDisc = decimal.Zero;
        private decimal mouYearlyDisc = decimal.Zero;
        private decimal nOC = decimal.Zero;
        private decimal net = decimal.Zero;
        private decimal netInCC = decimal.Zero;
        private decimal netOfCenvat = decimal.Zero;
        private decimal otherDisc = decimal.Zero;
        private string pVDate = string.Empty;
        private string pVNo = string.Empty;
        private long pVPendingId = 0;
        private decimal pVPendingSetOffQty = decimal.Zero;
        private CommonMstData partyAccount = new CommonMstData();
        private DateTime partyDeliveryDate = DateTime.Now;
        private string partyDeliveryDateAsString = string.Empty;
        private decimal pendingBalanceQty = decimal.Zero;
        private long pendingId = 0;
        private decimal pendingQty = decimal.Zero;
        private int pendingTypeId = 0;
        private DateTime pendingVDate = DateTime.Now;
        private string pendingVDateAsString = string.Empty;
        private string pendingVNo = string.Empty;
        private CommonMstData proCategory = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private MstType productsGroupMstType = new MstType();
        private decimal qty = decimal.Zero;
        private decimal qtyDisc = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private decimal quaterlyDisc = decimal.Zero;
        private int rNo = 0;
        private decimal rate = decimal.Zero;
        private decimal reOrderLevel = decimal.Zero;
        private CommonMstData reason = new CommonMstData();
        private decimal recAddTradeDisc = decimal.Zero;
        private decimal recLoyaltyBonus = decimal.Zero;
        private decimal recMonthlyDisc = decimal.Zero;
        private decimal recMouQtrlyDisc = decimal.Zero;
        private decimal recMouYearlyDisc = decimal.Zero;
        private decimal recOtherDisc = decimal.Zero;
        private decimal recQtyDisc = decimal.Zero;
        private decimal recQuaterlyDisc = decimal.Zero;
        private decimal recRegionalDisc = decimal.Zero;
        private decimal recSpecialDisc = decimal.Zero;
        private decimal recULBDisc = decimal.Zero;
        private decimal recYearlyDisc = decimal.Zero;
        private string refBillDate = string.Empty;
        private string refBillNo = string.Empty;
        private decimal regionalDisc = decimal.Zero;
        private decimal rejectedQty = decimal.Zero;
        private string remarks = string.Empty;
        private decimal sHEdCess = decimal.Zero;
        private long sHEdCessAccountId = 0;
        private decimal sHEdCessRate = decimal.Zero;
        private CommonMstData size = new CommonMstData();
        private decimal specialDisc = decimal.Zero;
        private CommonMstData storageBin = new CommonMstData();
        private decimal tCCharges = decimal.Zero;
        private decimal tCDeductions = decimal.Zero;
        private string thickness = string.Empty;
        private decimal totalCSTVAT = decimal.Zero;
        private decimal totalDisc = decimal.Zero;
        private decimal totalExcise = decimal.Zero;
        private decimal totalTCCharges = decimal.Zero;
        private decimal totalTCDeductions = decimal.Zero;
        private decimal totalTaxes = decimal.Zero;
        private decimal totalValue = decimal.Zero;
        private decimal totalValueInCC = decimal.Zero;
        private CommonMstData transferedLocation = new CommonMstData();
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData transportType = new CommonMstData();
        private decimal uLBDisc = decimal.Zero;
        private CommonMstData unit = new CommonMstData();
        private decimal vAT = decimal.Zero;
        private long vATAccountId = 0;
        private decimal vATInCC = decimal.Zero;
        private decimal vATRate = decimal.Zero;
        private string width = string.Empty;
        private decimal yearlyDisc = decimal.Zero;

        public ProductioPurchaseBodyData()
        {
        }

        public ProductioPurchaseBodyData(ProductionPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal AVForED
        {
            get { return aVForED; }
            set { aVForED = value; FirePropertyChanged("AVForED"); }
        }

        public decimal AVForVAT
        {
            get { return aVForVAT; }
            set { aVForVAT = value; FirePropertyChanged("AVForVAT"); }
        }

        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); }
        }

        public decimal AddTradeDisc
        {
            get { return addTradeDisc; }
            set { addTradeDisc = value; FirePropertyChanged("AddTradeDisc"); }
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

        public decimal AddlDuty
        {
            get { return addlDuty; }
            set { addlDuty = value; FirePropertyChanged("AddlDuty"); }
        }

        public long AddlDutyAccountId
        {
            get { return addlDutyAccountId; }
            set { addlDutyAccountId = value; FirePropertyChanged("AddlDutyAccountId"); }
        }

        public decimal AddlDutyRate
        {
            get { return addlDutyRate; }
            set { addlDutyRate = value; FirePropertyChanged("AddlDutyRate"); }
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

        public decimal AssValInCC
        {
            get { return assValInCC; }
            set { assValInCC = value; FirePropertyChanged("AssValInCC"); }
        }

        public decimal AvgPrice
        {
            get { return avgPrice; }
            set { avgPrice = value; FirePropertyChanged("AvgPrice"); }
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

        public decimal BalAddTradeDisc
        {
            get { return balAddTradeDisc; }
            set { balAddTradeDisc = value; FirePropertyChanged("BalAddTradeDisc"); }
        }

        public decimal BalLoyaltyBonus
        {
            get { return balLoyaltyBonus; }
            set { balLoyaltyBonus = value; FirePropertyChanged("BalLoyaltyBonus"); }
        }

        public decimal BalMonthlyDisc
        {
            get { return balMonthlyDisc; }
            set { balMonthlyDisc = value; FirePropertyChanged("BalMonthlyDisc"); }
        }

        public decimal BalMouQtrlyDisc
        {
            get { return balMouQtrlyDisc; }
            set { balMouQtrlyDisc = value; FirePropertyChanged("BalMouQtrlyDisc"); }
        }

        public decimal BalMouYearlyDisc
        {
            get { return balMouYearlyDisc; }
            set { balMouYearlyDisc = value; FirePropertyChanged("BalMouYearlyDisc"); }
        }

        public decimal BalOtherDisc
        {
            get { return balOtherDisc; }
            set { balOtherDisc = value; FirePropertyChanged("BalOtherDisc"); }
        }

        public decimal BalQtyDisc
        {
            get { return balQtyDisc; }
            set { balQtyDisc = value; FirePropertyChanged("BalQtyDisc"); }
        }

        public decimal BalQuaterlyDisc
        {
            get { return balQuaterlyDisc; }
            set { balQuaterlyDisc = value; FirePropertyChanged("BalQuaterlyDisc"); }
        }

        public decimal BalRegionalDisc
        {
            get { return balRegionalDisc; }
            set { balRegionalDisc = value; FirePropertyChanged("BalRegionalDisc"); }
        }

        public decimal BalSpecialDisc
        {
            get { return balSpecialDisc; }
            set { balSpecialDisc = value; FirePropertyChanged("BalSpecialDisc"); }
        }

        public decimal BalULBDisc
        {
            get { return balULBDisc; }
            set { balULBDisc = value; FirePropertyChanged("BalULBDisc"); }
        }

        public decimal BalYearlyDisc
        {
            get { return balYearlyDisc; }
            set { balYearlyDisc = value; FirePropertyChanged("BalYearlyDisc"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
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

        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; FirePropertyChanged("Cancel"); }
        }

        public decimal CancelQty
        {
            get { return cancelQty; }
            set { cancelQty = value; FirePropertyChanged("CancelQty"); }
        }

        public decimal Cenvat
        {
            get { return cenvat; }
            set { cenvat = value; FirePropertyChanged("Cenvat"); }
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

        public int ConfirmOrder
        {
            get { return confirmOrder; }
            set { confirmOrder = value; FirePropertyChanged("ConfirmOrder"); }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }

        public decimal CustomsDuty
        {
            get { return customsDuty; }
            set { customsDuty = value; FirePropertyChanged("CustomsDuty"); }
        }

        public long CustomsDutyAccountId
        {
            get { return customsDutyAccountId; }
            set { customsDutyAccountId = value; FirePropertyChanged("CustomsDutyAccountId"); }
        }

        public decimal CustomsDutyRate
        {
            get { return customsDutyRate; }
            set { customsDutyRate = value; FirePropertyChanged("CustomsDutyRate"); }
        }

        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set { deliveryDate = value; FirePropertyChanged("DeliveryDate"); }
        }

        public string DeliveryDateAsString
        {
            get { return deliveryDateAsString; }
            set { deliveryDateAsString = value; FirePropertyChanged("DeliveryDateAsString"); }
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

        public decimal EDM
        {
            get { return eDM; }
            set { eDM = value; FirePropertyChanged("EDM"); }
        }

        public decimal EDMRate
        {
            get { return eDMRate; }
            set { eDMRate = value; FirePropertyChanged("EDMRate"); }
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

        public DateTime EnquiryDate
        {
            get { return enquiryDate; }
            set { enquiryDate = value; FirePropertyChanged("EnquiryDate"); }
        }

        public string EnquiryDateAsString
        {
            get { return enquiryDateAsString; }
            set { enquiryDateAsString = value; FirePropertyChanged("EnquiryDateAsString"); }
        }

        public string EnquiryNo
        {
            get { return enquiryNo; }
            set { enquiryNo = value; FirePropertyChanged("EnquiryNo"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public decimal FreightAmount
        {
            get { return freightAmount; }
            set { freightAmount = value; FirePropertyChanged("FreightAmount"); }
        }

        public CommonMstData Grade
        {
            get { return grade; }
            set { grade = value; FirePropertyChanged("Grade"); }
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

        public decimal InvAddTradeDisc
        {
            get { return invAddTradeDisc; }
            set { invAddTradeDisc = value; FirePropertyChanged("InvAddTradeDisc"); }
        }

        public decimal InvLoyaltyBonus
        {
            get { return invLoyaltyBonus; }
            set { invLoyaltyBonus = value; FirePropertyChanged("InvLoyaltyBonus"); }
        }

        public decimal InvMonthlyDisc
        {
            get { return invMonthlyDisc; }
            set { invMonthlyDisc = value; FirePropertyChanged("InvMonthlyDisc"); }
        }

        public decimal InvMouQtrlyDisc
        {
            get { return invMouQtrlyDisc; }
            set { invMouQtrlyDisc = value; FirePropertyChanged("InvMouQtrlyDisc"); }
        }

        public decimal InvMouYearlyDisc
        {
            get { return invMouYearlyDisc; }
            set { invMouYearlyDisc = value; FirePropertyChanged("InvMouYearlyDisc"); }
        }

        public decimal InvOtherDisc
        {
            get { return invOtherDisc; }
            set { invOtherDisc = value; FirePropertyChanged("InvOtherDisc"); }
        }

        public decimal InvQtyDisc
        {
            get { return invQtyDisc; }
            set { invQtyDisc = value; FirePropertyChanged("InvQtyDisc"); }
        }

        public decimal InvQuaterlyDisc
        {
            get { return invQuaterlyDisc; }
            set { invQuaterlyDisc = value; FirePropertyChanged("InvQuaterlyDisc"); }
        }

        public decimal InvRegionalDisc
        {
            get { return invRegionalDisc; }
            set { invRegionalDisc = value; FirePropertyChanged("InvRegionalDisc"); }
        }

        public decimal InvSpecialDisc
        {
            get { return invSpecialDisc; }
            set { invSpecialDisc = value; FirePropertyChanged("InvSpecialDisc"); }
        }

        public decimal InvULBDisc
        {
            get { return invULBDisc; }
            set { invULBDisc = value; FirePropertyChanged("InvULBDisc"); }
        }

        public decimal InvYearlyDisc
        {
            get { return invYearlyDisc; }
            set { invYearlyDisc = value; FirePropertyChanged("InvYearlyDisc"); }
        }

        public decimal LWAC
        {
            get { return lWAC; }
            set { lWAC = value; FirePropertyChanged("LWAC"); }
        }

        public decimal LWC
        {
            get { return lWC; }
            set { lWC = value; FirePropertyChanged("LWC"); }
        }

        public decimal LandedCost
        {
            get { return landedCost; }
            set { landedCost = value; FirePropertyChanged("LandedCost"); }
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

        public decimal LastPurchasePrice
        {
            get { return lastPurchasePrice; }
            set { lastPurchasePrice = value; FirePropertyChanged("LastPurchasePrice"); }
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

        public decimal LoyaltyBonus
        {
            get { return loyaltyBonus; }
            set { loyaltyBonus = value; FirePropertyChanged("LoyaltyBonus"); }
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

        public decimal MonthlyDisc
        {
            get { return monthlyDisc; }
            set { monthlyDisc = value; FirePropertyChanged("MonthlyDisc"); }
        }

        public decimal MouQtrlyDisc
        {
            get { return mouQtrlyDisc; }
            set { mouQtrlyDisc = value; FirePropertyChanged("MouQtrlyDisc"); }
        }

        public decimal MouYearlyDisc
        {
            get { return mouYearlyDisc; }
            set { mouYearlyDisc = value; FirePropertyChanged("MouYearlyDisc"); }
        }

        public decimal NOC
        {
            get { return nOC; }
            set { nOC = value; FirePropertyChanged("NOC"); }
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

        public decimal NetOfCenvat
        {
            get { return netOfCenvat; }
            set { netOfCenvat = value; FirePropertyChanged("NetOfCenvat"); }
        }

        public decimal OtherDisc
        {
            get { return otherDisc; }
            set { otherDisc = value; FirePropertyChanged("OtherDisc"); }
        }

        public string PVDate
        {
            get { return pVDate; }
            set { pVDate = value; FirePropertyChanged("PVDate"); }
        }

        public string PVNo
        {
            get { return pVNo; }
            set { pVNo = value; FirePropertyChanged("PVNo"); }
        }

        public long PVPendingId
        {
            get { return pVPendingId; }
            set { pVPendingId = value; FirePropertyChanged("PVPendingId"); }
        }

        public decimal PVPendingSetOffQty
        {
            get { return pVPendingSetOffQty; }
            set { pVPendingSetOffQty = value; FirePropertyChanged("PVPendingSetOffQty"); }
        }

        public CommonMstData PartyAccount
        {
            get { return partyAccount; }
            set { partyAccount = value; FirePropertyChanged("PartyAccount"); }
        }

        public DateTime PartyDeliveryDate
        {
            get { return partyDeliveryDate; }
            set { partyDeliveryDate = value; FirePropertyChanged("PartyDeliveryDate"); }
        }

        public string PartyDeliveryDateAsString
        {
            get { return partyDeliveryDateAsString; }
            set { partyDeliveryDateAsString = value; FirePropertyChanged("PartyDeliveryDateAsString"); }
        }

        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty"); }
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

        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanged("PendingVNo"); }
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

        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set { productsGroupMstType = value; FirePropertyChanged("ProductsGroupMstType"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal QtyDisc
        {
            get { return qtyDisc; }
            set { qtyDisc = value; FirePropertyChanged("QtyDisc"); }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }

        public decimal QuaterlyDisc
        {
            get { return quaterlyDisc; }
            set { quaterlyDisc = value; FirePropertyChanged("QuaterlyDisc"); }
        }

        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanged("RNo"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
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

        public decimal RecAddTradeDisc
        {
            get { return recAddTradeDisc; }
            set { recAddTradeDisc = value; FirePropertyChanged("RecAddTradeDisc"); }
        }

        public decimal RecLoyaltyBonus
        {
            get { return recLoyaltyBonus; }
            set { recLoyaltyBonus = value; FirePropertyChanged("RecLoyaltyBonus"); }
        }

        public decimal RecMonthlyDisc
        {
            get { return recMonthlyDisc; }
            set { recMonthlyDisc = value; FirePropertyChanged("RecMonthlyDisc"); }
        }

        public decimal RecMouQtrlyDisc
        {
            get { return recMouQtrlyDisc; }
            set { recMouQtrlyDisc = value; FirePropertyChanged("RecMouQtrlyDisc"); }
        }

        public decimal RecMouYearlyDisc
        {
            get { return recMouYearlyDisc; }
            set { recMouYearlyDisc = value; FirePropertyChanged("RecMouYearlyDisc"); }
        }

        public decimal RecOtherDisc
        {
            get { return recOtherDisc; }
            set { recOtherDisc = value; FirePropertyChanged("RecOtherDisc"); }
        }

        public decimal RecQtyDisc
        {
            get { return recQtyDisc; }
            set { recQtyDisc = value; FirePropertyChanged("RecQtyDisc"); }
        }

        public decimal RecQuaterlyDisc
        {
            get { return recQuaterlyDisc; }
            set { recQuaterlyDisc = value; FirePropertyChanged("RecQuaterlyDisc"); }
        }

        public decimal RecRegionalDisc
        {
            get { return recRegionalDisc; }
            set { recRegionalDisc = value; FirePropertyChanged("RecRegionalDisc"); }
        }

        public decimal RecSpecialDisc
        {
            get { return recSpecialDisc; }
            set { recSpecialDisc = value; FirePropertyChanged("RecSpecialDisc"); }
        }

        public decimal RecULBDisc
        {
            get { return recULBDisc; }
            set { recULBDisc = value; FirePropertyChanged("RecULBDisc"); }
        }

        public decimal RecYearlyDisc
        {
            get { return recYearlyDisc; }
            set { recYearlyDisc = value; FirePropertyChanged("RecYearlyDisc"); }
        }

        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public decimal RegionalDisc
        {
            get { return regionalDisc; }
            set { regionalDisc = value; FirePropertyChanged("RegionalDisc"); }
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

        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        public decimal SpecialDisc
        {
            get { return specialDisc; }
            set { specialDisc = value; FirePropertyChanged("SpecialDisc"); }
        }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanged("StorageBin"); }
        }

        public decimal TCCharges
        {
            get { return tCCharges; }
            set { tCCharges = value; FirePropertyChanged("TCCharges"); }
        }

        public decimal TCDeductions
        {
            get { return tCDeductions; }
            set { tCDeductions = value; FirePropertyChanged("TCDeductions"); }
        }

        public string Thickness
        {
            get { return thickness; }
            set { thickness = value; FirePropertyChanged("Thickness"); }
        }

        public decimal TotalCSTVAT
        {
            get { return totalCSTVAT; }
            set { totalCSTVAT = value; FirePropertyChanged("TotalCSTVAT"); }
        }

        public decimal TotalDisc
        {
            get { return totalDisc; }
            set { totalDisc = value; FirePropertyChanged("TotalDisc"); }
        }

        public decimal TotalExcise
        {
            get { return totalExcise; }
            set { totalExcise = value; FirePropertyChanged("TotalExcise"); }
        }

        public decimal TotalTCCharges
        {
            get { return totalTCCharges; }
            set { totalTCCharges = value; FirePropertyChanged("TotalTCCharges"); }
        }

        public decimal TotalTCDeductions
        {
            get { return totalTCDeductions; }
            set { totalTCDeductions = value; FirePropertyChanged("TotalTCDeductions"); }
        }

        public decimal TotalTaxes
        {
            get { return totalTaxes; }
            set { totalTaxes = value; FirePropertyChanged("TotalTaxes"); }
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

        public CommonMstData TransportType
        {
            get { return transportType; }
            set { transportType = value; FirePropertyChanged("TransportType"); }
        }

        public decimal ULBDisc
        {
            get { return uLBDisc; }
            set { uLBDisc = value; FirePropertyChanged("ULBDisc"); }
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

        public string Width
        {
            get { return width; }
            set { width = value; FirePropertyChanged("Width"); }
        }

        public decimal YearlyDisc
        {
            get { return yearlyDisc; }
            set { yearlyDisc = value; FirePropertyChanged("YearlyDisc"); }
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
        /// MRP, Rate and DiscRate from the latest entry of the header's price list for the line's
        /// unit, effective on the voucher date (BodyRatesHelper); zero when there is none.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            ItemRatesData rd = PrivoLia.Helpers.BodyRatesHelper.GetPriceListRate(_mph, Product.Id, unit.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.Date);
            MRP = rd != null ? rd.MRP : 0;
            Rate = rd != null ? rd.Rate : 0;
            DiscRate = rd != null ? rd.DiscRate : 0;
        }

        /// <summary>
        /// Tax rates of the line for the header's tax class on the voucher date (BodyRatesHelper),
        /// with BED from the tax rate record.
        /// </summary>
        public void SetTaxRates()
        {
            PrivoLia.Helpers.BodyTaxRates t = PrivoLia.Helpers.BodyRatesHelper.GetTaxRates(_mph, Product, _viewModel._headerData.TaxClass, _viewModel._headerData.Date, grossMinusDisc, qty);
            VATRate = t.VATRate;
            CSTRate = t.CSTRate;
            BEDRate = t.TaxRate != null ? t.TaxRate.BEDRate : 0;
            EdCessRate = t.EdCessRate;
            SHEdCessRate = t.SHEdCessRate;
        }

        /// <summary>
        /// Rate without tax, per unit, on inclusive vouchers; else the rate.
        /// </summary>
        public decimal IncRate { get; private set; }

        public void SetIncRate()
        {
            if (!_viewModel._headerData.Inclusive)
                IncRate = Rate;
            else if (qty > 0)
                IncRate = PrivoLia.Helpers.BodyRatesHelper.GetExclusiveAmount(Gross, BEDRate, EdCessRate, SHEdCessRate, VATRate, CSTRate, 0) / qty;
        }

        /// <summary>
        /// The line's share of the voucher's taxes (AllocatedTaxes): its VAT by quantity when the
        /// product's tax type adds to cost (AddToCost 1), else by gross. Nothing changes while the
        /// voucher has no quantity.
        /// </summary>
        public void OtherCostsTaxesCalculation(ProductioPurchaseBodyData data)
        {
            decimal totalQty = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Qty);
            decimal totalGross = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Gross);
            if (totalQty > 0)
            {
                var productTaxes = _mph.GetMstTaxesDataByGivenId(data.Product.Id);
                var taxRate = productTaxes != null && productTaxes.Count > 0 ? LoginUserSession._taxRatesDataList.FirstOrDefault(x => x.BaseData.Id.Equals(productTaxes[0].TaxRates.Id)) : null;
                var addToCost = taxRate != null ? LoginUserSession._AddToCostTaxTypesList.FirstOrDefault(x => x.Id.Equals(taxRate.TaxTypeId)) : null;
                if (addToCost != null && addToCost.AddToCost == 1)
                    data.AllocatedTaxes = data.VAT * data.Qty / totalQty;
                else
                    data.AllocatedTaxes = totalGross > 0 ? data.VAT * data.Gross / totalGross : 0;
                data.AllocatedTaxesInCC = _viewModel._headerData.ExchangeRate * data.AllocatedTaxes;
            }
            _viewModel.UpdateFooterData();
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
