/*
 * Holds one line of a sales voucher or order and keeps its derived amounts current. Each setter
 * stores its value and calls FirePropertyChanged, which raises the event and then runs follow-up
 * work chosen by the property name. A product change loads code, units, stock balance, attributes,
 * rates and taxes from master data, and a unit change sets the conversion factor. Quantity, rate
 * and discount changes rebuild gross, discounts and assessable value, and an AssVal change derives
 * taxes and Net and refreshes the owner's footer. Those steps assign further properties, so one
 * edit cascades through several branches, all reading the owning view model's header data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor;
using TalleTor.FusilEnums;
using System.Linq;
using PrivoLia;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    /// <summary>
    /// Each notifying property setter stores the value and hands its name to FirePropertyChanged,
    /// so an assignment inside this class is also a trigger: writing Qty, Rate, Disc or AssVal
    /// re-runs part of the calculation chain. Code that must change a value without that cascade
    /// writes the backing field instead, as the Product branch does with isNonInventory.
    /// </summary>
    public class ProductionFENTAZASalesBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. The handlers read its _headerData (date, price list, tax class,
        /// exchange rate, Inclusive flag, disc structure, branch, location, storage bin, contra
        /// account), write totals into _footerData, sum across _bodyDataSource, and match choices
        /// against its product, alias and contra account lists.
        /// </summary>
        ProductionFENTAZASalesViewModel _viewModel;
        /// <summary>
        /// Master-data lookup helper keyed by product id: preferences, base unit, alternative
        /// units, photo, rates, taxes, attributes and stock balances all come through it.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Resolves master and alias records by id and matches them against the view model's lists;
        /// used by the Product/ProductAlias synchronisation and when building size rows.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Starts with an empty handler, so the event is not null and the null check in
        /// FirePropertyChanged passes; the recalculation there runs whether or not a binding has
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #region FieldVariables
        private decimal mrpMinusRate = decimal.Zero;
        private decimal mrpAmountMinusGross = decimal.Zero;
        private CommonMstData party = new CommonMstData();
        private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private int sequence = 0;
        private decimal unitWeight = decimal.Zero;
        private decimal totalWeight = decimal.Zero;
        private int select = 0;
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        private CommonMstData voucherType = new CommonMstData();
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string remarks = string.Empty;
        // For Pendings and  Order

        private string pendingOrderVNo = string.Empty;
        private string pendingOrderDate = string.Empty;
        private string pendingOrderRefBillNo = string.Empty;
        private string pendingOrderRefBillDate = string.Empty;
        private decimal addlCommissionRate = decimal.Zero;
        private string narration1 = string.Empty;
        private decimal rateMinusDiscPerQty = decimal.Zero;
        private int add = 0;
        private decimal sRate = decimal.Zero;
        private decimal availableQty = decimal.Zero;
        /// <summary>
        /// Starts at one, while the other quantities start at zero; no handler in this class
        /// recalculates it.
        /// </summary>
        private decimal qtyIssued = decimal.One;

        // Pendings
        private string pendingVNo = string.Empty;
        private string pendingDate = string.Empty;
        private string pendingRefBillNo = string.Empty;
        private string pendingRefBillDate = string.Empty;
        private decimal pendingQty = decimal.Zero;
        private decimal pendingBalanceQty = decimal.Zero;
        private decimal cf = decimal.Zero;
        private long againstRNo = 0;
        private decimal invQty = decimal.Zero;
        private decimal returnQty = decimal.Zero;
        private decimal qty = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private CommonMstData freeUnit = new CommonMstData();
        private decimal freeCF = decimal.Zero;
        private decimal freeQty = decimal.Zero;
        private decimal mrp = decimal.Zero;
        private decimal mrpAmount = decimal.Zero;


        // Rates
        private decimal rate = decimal.Zero;
        private decimal inclRate = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal inclGross = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private decimal disc = decimal.Zero;
        private decimal inclDisc = decimal.Zero;
        private decimal addlDiscBase = decimal.Zero;
        private decimal inclAddlDiscBase = decimal.Zero;
        private decimal addlDiscRate = decimal.Zero;
        private decimal addlDisc = decimal.Zero;
        private decimal inclAddlDisc = decimal.Zero;
        private decimal totalDisc = decimal.Zero;
        private decimal inclTotalDisc = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal stRate = decimal.Zero;
        private decimal st = decimal.Zero;
        private decimal edCessRate = decimal.Zero;
        private decimal edCess = decimal.Zero;
        private decimal shEdCessRate = decimal.Zero;
        private decimal shEdCess = decimal.Zero;
        private decimal totalST = decimal.Zero;
        private decimal vatRate = decimal.Zero;
        private decimal vat = decimal.Zero;
        private decimal cstRate = decimal.Zero;
        private decimal cst = decimal.Zero;
        private decimal net = decimal.Zero;
        /// <summary>
        /// Re-entrancy guards for the Product and ProductAlias branches. While one branch is
        /// assigning the other property, its flag is true, so the other branch skips its own
        /// back-assignment instead of bouncing between the two.
        /// </summary>
        private bool isProductAlias = false;
        private bool isProduct = false;

        // Product
        private CommonMstData productAlias = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private string imagePath = string.Empty;
        private string code = string.Empty;
        private string description = string.Empty;
        private decimal balance = decimal.Zero;
        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string lineInfo = string.Empty;
        private CommonMstData reason = new CommonMstData();
        private ObservableCollection<RMAData> rmaDataSource = new ObservableCollection<RMAData>();
        private decimal minRate = decimal.Zero;
        private decimal maxRate = decimal.Zero;
        private decimal nLC = decimal.Zero;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private decimal pRate = decimal.Zero;
        private decimal ratioWithVAT = decimal.Zero;
        private decimal ratioWithoutVAT = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        /// <summary>
        /// Compared with PendingType.MaterialReceiptFromProduction in the Qty/Rate branch to decide
        /// whether Qty is capped by PendingBalanceQty.
        /// </summary>
        private int pendingTypeId;
        private decimal acceptedQty = decimal.Zero;
        private decimal rejectedQty = decimal.Zero;
        private decimal grossInCC = decimal.Zero;
        private decimal discInCC = decimal.Zero;
        private decimal vatInCC = decimal.Zero;
        private decimal netInCC = decimal.Zero;
        private decimal gmdInCC = decimal.Zero;
        private decimal assValInCC = decimal.Zero;
        private bool isNonInventory = false;
        private long isSerialNoProduct = 0;
        private bool onMRP = false;
        private long currencyId = 0;
        private decimal exchangeRate = decimal.Zero;
        private CommonMstData sizeSet=new CommonMstData();
        /// <summary>
        /// Per-size rows for pack-wise products. SetSizeWiseQtys rebuilds or rescales it and
        /// SetSizeWiseDataSourceForMRFromProduction distributes quantities over it; in both, the
        /// sum of the rows' Qty is written to Qty. As a plain public list, changes to its contents
        /// raise no notification.
        /// </summary>
        public List<ProductsSizeWiseQtyData> SizesDataSource=new List<ProductsSizeWiseQtyData>();
        private long refRowNo=0;
        private DateTime deliveryDate=DateTime.Now;
        private string woVNo=string.Empty;
        private decimal woQty=decimal.Zero;
        private decimal actualQty=decimal.Zero;
        private decimal receivedQty=decimal.Zero;
        private decimal receivedBalanceQty=decimal.Zero;
        /// <summary>
        /// Greater than zero when the row is tied to a pending document; the NoofPacks branch then
        /// uses SetSizeWiseDataSourceForMRFromProduction, and the Qty/Rate branch applies its
        /// pending-balance cap only in that case.
        /// </summary>
        private long pendingId=0;
        private long salesOrderTransId=0;
        private int menuItemId=0;

        private decimal noofPacks=decimal.Zero;
        private decimal pendingPacks=decimal.Zero;
        private decimal pendingBalancePacks=decimal.Zero;
        public List<ProductionFENTAZAPacksWiseAllocationData> PacksWiseAllocationDataSource = new List<ProductionFENTAZAPacksWiseAllocationData>();
        /// <summary>
        /// Holds 0 or 1, loaded per product by CheckProductOrdersArePacksWiseOrNot; 1 switches on
        /// the size-wise pack quantity logic, and 0 makes a SizeSet change empty SizesDataSource.
        /// </summary>
        private long isPacksWiseOrder=0;


        #endregion

        #region PublicPropertiesDeclaration

        /// <summary>
        /// Tax posting account ids, written only by SetProductTaxes. They are plain fields, raise
        /// no notification, and keep their last values when the tax rates are zeroed.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long BEDAccountId = 0;

        public long IsPacksWiseOrder
        {
            get { return isPacksWiseOrder; }
            set { isPacksWiseOrder = value; FirePropertyChanged("IsPacksWiseOrder"); }
        }
        public decimal PendingPacks
        {
            get { return pendingPacks; }
            set { pendingPacks = value; FirePropertyChanged("PendingPacks"); }
        }
        public decimal PendingBalancePacks
        {
            get { return pendingBalancePacks; }
            set { pendingBalancePacks = value; FirePropertyChanged("PendingBalancePacks"); }
        }
        public decimal NoofPacks
        {
            get { return noofPacks; }
            set { noofPacks = value; FirePropertyChanged("NoofPacks"); }
        }

        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; FirePropertyChanged("MenuItemId"); }
        }
        public long SalesOrderTransId
        {
            get { return salesOrderTransId; }
            set { salesOrderTransId = value; FirePropertyChanged("SalesOrderTransId"); }
        }
        public decimal ActualQty
        {
            get { return actualQty; }
            set { actualQty = value; FirePropertyChanged("ActualQty"); }
        }
        public decimal ReceivedQty
        {
            get { return receivedQty; }
            set { receivedQty = value; FirePropertyChanged("ReceivedQty"); }
        }
        public string WOVNo
        {
            get { return woVNo; }
            set { woVNo = value; FirePropertyChanged("WOVNo"); }
        }
        public decimal WOQty
        {
            get { return woQty; }
            set { woQty = value; FirePropertyChanged("WOQty"); }
        }
        public decimal ReceivedBalanceQty
        {
            get { return receivedBalanceQty; }
            set { receivedBalanceQty = value; FirePropertyChanged("ReceivedBalanceQty"); }
        }
        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set { deliveryDate = value; FirePropertyChanged("DeliveryDate"); }
        }
        public long RefRowNo
        {
            get { return refRowNo; }
            set { refRowNo = value; FirePropertyChanged("RefRowNo"); }
        }
        public CommonMstData SizeSet
        {
            get { return sizeSet; }
            set { sizeSet = value; FirePropertyChanged("SizeSet"); }
        }
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }
        public long CurrencyId
        {
            get { return currencyId; }
            set { currencyId = value; FirePropertyChanged("CurrencyId"); }
        }
        public bool OnMRP
        {
            get { return onMRP; }
            set { onMRP = value; FirePropertyChanged("OnMRP"); }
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
        public decimal QtyIssued
        {
            get { return qtyIssued; }
            set { qtyIssued = value; FirePropertyChanged("QtyIssued"); }
        }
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
        public int Add
        {
            get { return add; }
            set { add = value; FirePropertyChanged("Add"); }
        }
        public decimal RateMinusDiscPerQty
        {
            get { return rateMinusDiscPerQty; }
            set { rateMinusDiscPerQty = value; FirePropertyChanged("RateMinusDiscPerQty"); }
        }
        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; FirePropertyChanged("Narration1"); }
        }
        public decimal AddlCommissionRate
        {
            get { return addlCommissionRate; }
            set { addlCommissionRate = value; FirePropertyChanged("AddlCommissionRate"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }
        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanged("Driver"); }
        }
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanged("Vehicle"); }
        }
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanged("Waybill"); }
        }
        public string Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanged("Broker"); }
        }
        public DateTime LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FirePropertyChanged("LRDate"); }
        }
        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FirePropertyChanged("LRNo"); }
        }
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }
        /// <summary>
        /// Date as yyyy-MM-dd text, computed on read; setting Date raises no notification under
        /// this name.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanged("DueDate"); }
        }
        public int Select
        {
            get { return select; }
            set
            {
                @select = value;
                FirePropertyChanged("Select");
            }
        }
        public decimal UnitWeight
        {
            get { return unitWeight; }
            set { unitWeight = value; FirePropertyChanged("UnitWeight"); }
        }
        public decimal TotalWeight
        {
            get { return totalWeight; }
            set { totalWeight = value; FirePropertyChanged("TotalWeight"); }
        }
        public CommonMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }
        /// <summary>
        /// Same fixed pattern for RefBillDate, likewise not notified when RefBillDate changes.
        /// </summary>
        public String RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public int Sequence
        {
            get { return sequence; }
            set { sequence = value; FirePropertyChanged("Sequence"); }
        }

        // Calculation Properties

        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set { mrpAmountMinusGross = value; FirePropertyChanged("MRPAmountMinusGross"); }
        }
        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set { mrpMinusRate = value; FirePropertyChanged("MRPMinusRate"); }
        }
        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set { ratioWithoutVAT = value; FirePropertyChanged("RatioWithoutVAT"); }
        }
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; FirePropertyChanged("RatioWithVAT"); }
        }
        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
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
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }
        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }
        public ObservableCollection<RMAData> RMADataSource
        {
            get { return rmaDataSource; }
            set { rmaDataSource = value; FirePropertyChanged("RMADataSourc"); }
        }
        /// <summary>
        /// Auto-property: setting RNo raises no PropertyChanged and runs no recalculation.
        /// </summary>
        public int RNo { get; set; }

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }
        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC"); }
        }
        public decimal VATInCC
        {
            get { return vatInCC; }
            set { vatInCC = value; FirePropertyChanged("VATInCC"); }
        }
        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }
        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set { gmdInCC = value; FirePropertyChanged("GMDInCC"); }
        }
        public decimal AssValInCC
        {
            get { return assValInCC; }
            set { assValInCC = value; FirePropertyChanged("AssValInCC"); }
        }
        public CommonMstData ProductAlias
        {
            get { return productAlias; }
            set
            {
                productAlias = value;
                FirePropertyChanged("ProductAlias");
            }
        }
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath"); }
        }
        public CommonMstData Reason
        {
            get { return reason; }
            set { reason = value; FirePropertyChanged("Reason"); }
        }
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }
        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }
        public string ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; FirePropertyChanged("ProductBrand"); }
        }
        public string ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; FirePropertyChanged("ProductCategory"); }
        }
        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set { productSubCategory = value; FirePropertyChanged("ProductSubCategory"); }
        }
        public string ProductType
        {
            get { return productType; }
            set { productType = value; FirePropertyChanged("ProductType"); }
        }
        public string ProductSubType
        {
            get { return productSubType; }
            set { productSubType = value; FirePropertyChanged("ProductSubType"); }
        }
        public string ProductStyle
        {
            get { return productStyle; }
            set { productStyle = value; FirePropertyChanged("ProductStyle"); }
        }
        public string ProductVariant
        {
            get { return productVariant; }
            set { productVariant = value; FirePropertyChanged("ProductVariant"); }
        }
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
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
        public string PendingDate
        {
            get { return pendingDate; }
            set { pendingDate = value; FirePropertyChanged("PendingDate"); }
        }
        public string PendingRefBillNo
        {
            get { return pendingRefBillNo; }
            set { pendingRefBillNo = value; FirePropertyChanged("PendingRefBillNo"); }
        }
        public string PendingRefBillDate
        {
            get { return pendingRefBillDate; }
            set { pendingRefBillDate = value; FirePropertyChanged("PendingRefBillDate"); }
        }

        // Order
        public string PendingOrderVNo
        {
            get { return pendingOrderVNo; }
            set { pendingOrderVNo = value; FirePropertyChanged("PendingOrderVNo"); }
        }
        public string PendingOrderDate
        {
            get { return pendingOrderDate; }
            set { pendingOrderDate = value; FirePropertyChanged("PendingOrderDate"); }
        }
        public string PendingOrderRefBillNo
        {
            get { return pendingOrderRefBillNo; }
            set { pendingOrderRefBillNo = value; FirePropertyChanged("PendingOrderRefBillNo"); }
        }
        public string PendingOrderRefBillDate
        {
            get { return pendingOrderRefBillDate; }
            set { pendingOrderRefBillDate = value; FirePropertyChanged("PendingOrderRefBillDate"); }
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

        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty"); }
        }

        public decimal CF
        {
            get { return cf; }
            set { cf = value; FirePropertyChanged("CF"); }
        }
        public long AgainstRNo
        {
            get { return againstRNo; }
            set { againstRNo = value; FirePropertyChanged("AgainstRNo"); }
        }
        public decimal InvQty
        {
            get { return invQty; }
            set { invQty = value; FirePropertyChanged("InvQty"); }
        }
        public decimal ReturnQty
        {
            get { return returnQty; }
            set { returnQty = value; FirePropertyChanged("ReturnQty"); }
        }
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set { rejectedQty = value; FirePropertyChanged("RejectedQty"); }
        }
        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); }
        }
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }
        public CommonMstData FreeUnit
        {
            get { return freeUnit; }
            set
            {
                freeUnit = value;
                FirePropertyChanged("FreeUnit");
            }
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
        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanged("MRP"); }
        }
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set { mrpAmount = value; FirePropertyChanged("MRPAmount"); }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }
        public decimal MinRate
        {
            get { return minRate; }
            set { minRate = value; FirePropertyChanged("MinRate"); }
        }
        public decimal MaxRate
        {
            get { return maxRate; }
            set { maxRate = value; FirePropertyChanged("MaxRate"); }
        }
        public decimal NLC
        {
            get { return nLC; }
            set { nLC = value; FirePropertyChanged("NLC"); }
        }
        public decimal InclRate
        {
            get { return inclRate; }
            set { inclRate = value; FirePropertyChanged("InclRate"); }
        }
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }
        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanged("InclGross"); }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }
        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; FirePropertyChanged("InclDisc"); }
        }
        public decimal AddlDiscBase
        {
            get { return addlDiscBase; }
            set { addlDiscBase = value; FirePropertyChanged("AddlDiscBase"); }
        }
        public decimal InclAddlDiscBase
        {
            get { return inclAddlDiscBase; }
            set { inclAddlDiscBase = value; FirePropertyChanged("InclAddlDiscBase"); }
        }
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; FirePropertyChanged("AddlDiscRate"); }
        }
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set { addlDisc = value; FirePropertyChanged("AddlDisc"); }
        }
        public decimal InclAddlDisc
        {
            get { return inclAddlDisc; }
            set { inclAddlDisc = value; FirePropertyChanged("InclAddlDisc"); }
        }
        public decimal TotalDisc
        {
            get { return totalDisc; }
            set { totalDisc = value; FirePropertyChanged("TotalDisc"); }
        }
        public decimal InclTotalDisc
        {
            get { return inclTotalDisc; }
            set { inclTotalDisc = value; FirePropertyChanged("InclTotalDisc"); }
        }
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; FirePropertyChanged("EdCessRate"); }
        }
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate"); }
        }
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanged("SHEdCess"); }
        }
        public decimal TotalST
        {
            get { return totalST; }
            set { totalST = value; FirePropertyChanged("TotalST"); }
        }
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }
        public decimal CSTRate
        {
            get { return cstRate; }
            set { cstRate = value; FirePropertyChanged("CSTRate"); }
        }
        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }
        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }
        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; FirePropertyChanged("Transporter"); }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }
        #endregion

        /// <summary>
        /// The view model is stored before any property can change, because nearly every branch of
        /// FirePropertyChanged reads its header, footer or body collection; the two helpers are
        /// created per row.
        /// </summary>
        public ProductionFENTAZASalesBodyData(ProductionFENTAZASalesViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        /// <summary>
        /// Raises PropertyChanged, then dispatches on the property name. Setters do not compare old
        /// and new values, so every assignment, even of an unchanged value, reaches here and
        /// re-runs its branch. Branches that assign other properties re-enter this method, so the
        /// nested branch finishes first and the outer branch then resumes with the updated fields.
        /// Names without a branch only raise the event.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no branch.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the follow-up work, so a handler sees the new
                    // value but not yet the values derived from it.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Unrounded result of GetAssessableValue; AssVal stores it rounded to two
                    // places, while the AssVal branch recomputes it and taxes the unrounded
                    // figure.
                    decimal assessableVal = 0;

                    if (propertyName.Equals("Brand"))
                    {
                        // A null master reference is swapped for an empty CommonMstData so later
                        // code can read Id without null checks; the same pattern repeats for the
                        // other CommonMstData properties below, and each swap re-enters this
                        // method once.
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Product"))
                    {
                        // Swapping a null Product re-enters this method, so the whole Product
                        // branch runs for the empty record inside the nested call and then again
                        // in this outer call.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        // Preferences supply the product's sales account and preferred sales unit
                        // used below.
                        ItemPreferencesData preferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);

                        if (Product != null)
                        {
                            // With product-wise sales accounts enabled, the row's ContraAccount
                            // follows the product's preferred sales account, falling back to the
                            // header's.
                            if (LoginUserOptions.EnableProductWiseSalesAccounts)
                            {
                                SetSalesAccountWhenProductChanged(preferencesData);
                            }

                            // Read through the field, which the setter has already assigned.
                            Code = product.Code;
                            Description = product.Description;

                            // Base-unit data provides the unit weight, base unit, non-inventory
                            // flag and serial-number flag.
                            MstBaseUnitData _mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            UnitWeight = _mstBaseUnitData.Weight;

                            // Stock balance at the header's branch, location and storage bin;
                            // GetBalanceByBranchAndLocation returns zero when any of those ids or
                            // the product id is not positive.
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);

                            SetProductAttributes();

                            // Optional setting: LineInfo takes the product name.
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = product.Name;
                            }

                            // The preferred sales unit wins when it has an id, otherwise the base
                            // unit. Each assignment runs the Unit or FreeUnit branch, which sets
                            // CF or FreeCF and fetches rates for that unit.
                            if (preferencesData.SalesUnit.Id > 0)
                            {
                                Unit = preferencesData.SalesUnit;
                                FreeUnit = preferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = _mstBaseUnitData.BaseUnit;
                                FreeUnit = _mstBaseUnitData.BaseUnit;
                            }
                            // Written to the field, so no IsNonInventory notification is raised
                            // here.
                            isNonInventory = Convert.ToBoolean(_mstBaseUnitData.IsNonInventory);
                            IsSerialNoProduct = _mstBaseUnitData.IsSerialNoProduct;


                            // Rates are fetched again after the unit is set and before taxes;
                            // SetTaxRates assigns tax rates, each of which re-runs the assessable
                            // value, taxes and Net.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            SetTaxRates();

                            // Loaded last; the SizeSet and NoofPacks branches read this flag to
                            // choose their size-wise logic.
                            IsPacksWiseOrder = CheckProductOrdersArePacksWiseOrNot();
                          
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            FreeUnit = new CommonMstData();
                            FreeCF = 0;
                            FreeQty = 0;
                            MRP = 0;
                            MinRate = 0;
                            MaxRate = 0;
                            NLC = 0;
                            Rate = 0;
                            DiscRate = 0;
                            Disc = 0;
                            VATRate = 0;
                        }

                        // Master-alias sync: when the product changes from outside the alias
                        // branch, the product's alias is looked up and matched against the alias
                        // list; with none, ProductAlias is set to null, which its own branch turns
                        // into an empty record.
                        if (LoginUserOptions.EnableMasterAlias)
                        {
                            if (!isProductAlias)
                            {
                                // isProduct stays true across the ProductAlias assignment so the
                                // ProductAlias branch does not set Product back.
                                isProduct = true;
                                CommonMstData _masterAliasData = lh.GetMasterAliasDataFromDataBaseUsingMstId(product.Id.ToString());
                                if (_masterAliasData != null && _masterAliasData.Id > 0)
                                    ProductAlias = lh.ValidateWithGivenIdAndList(_masterAliasData, _viewModel.ProductAliasList);
                                else
                                    ProductAlias = null;
                                isProduct = false;
                            }
                        }


                    }
                    else if (propertyName.Equals("ProductAlias"))
                    {
                        if (ProductAlias == null)
                        {
                            ProductAlias = new CommonMstData();
                        }

                        if (LoginUserOptions.EnableMasterAlias)
                        {
                            if (!isProduct)
                            {
                                isProductAlias = true;
                                // An alias with a positive id resolves to its master product,
                                // matched against the view model's product list; an empty alias
                                // sets Product to null, which the Product branch swaps for an
                                // empty record and reloads from. isProductAlias keeps the Product
                                // branch from setting the alias back.
                                if (ProductAlias.Id > 0)
                                {
                                    CommonMstData _masterData = lh.GetMasterDataFromDataBaseUsingMstId(ProductAlias.Id.ToString());
                                    Product = lh.ValidateWithGivenIdAndList(_masterData, _viewModel.ProductList);
                                }
                                else
                                    Product = null;
                                isProductAlias = false;
                            }
                        }
                    }
                    else if (propertyName.Equals("SizeSet"))
                    {
                        if (SizeSet == null)
                        {
                            SizeSet = new CommonMstData();
                        }

                        // Rebuilds size rows for pack-wise products; for other products the list
                        // is then emptied, so such a row carries no size rows after a size-set
                        // change.
                        SetSizeWiseQtys();
                        if(IsPacksWiseOrder==0)
                        SizesDataSource.Clear();
                        
                  
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AcceptedQty" || propertyName == "RejectedQty")
                    {
                        // Qty is the sum of accepted and rejected quantities, e.g. 8 + 2 = 10;
                        // setting it runs the Qty/Rate branch.
                        Qty = (acceptedQty + rejectedQty);
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                        if (ContraAccount != null)
                        {
                            // An empty row account falls back to the header's contra account when
                            // that has a positive id; the assignment re-enters this branch with
                            // the non-empty account. Tax rates are then refreshed because
                            // SetProductTaxes posts to contraAccount.Id when the tax rate record
                            // does not name its own sales accounts.
                            if (ContraAccount.Id == 0)
                            {
                                if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
                                {
                                    ContraAccount = _viewModel._headerData.ContraAccount;
                                }
                            }

                            SetTaxRates();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        // CF is 1 for the base unit, otherwise the matching alternative unit's
                        // ConversionFactor; for a unit that is neither, CF keeps its previous
                        // value. Setting CF runs the CF branch, which refreshes QtyInBase.
                        MstBaseUnitData _mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        List<ItemAlternativeUnitsData> _altUnitsForProduct = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                        if (_mstBaseUnitData.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            foreach (ItemAlternativeUnitsData _altUnit in _altUnitsForProduct)
                            {
                                if (_altUnit.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = _altUnit.ConversionFactor;
                                    break;
                                }
                            }
                        }

                        // Rates are looked up per unit, so a unit change reloads MRP, Rate and
                        // DiscRate.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();

                        // A unit that is neither an alternative unit nor the base unit is replaced
                        // with the base unit. Example: base unit id 5, alternative id 7 with
                        // factor 12, chosen id 9: CF is left as it was, rates are fetched for 9,
                        // then Unit becomes 5 and the nested call sets CF to 1 and fetches rates
                        // again.
                        if (Product.Id > 0)
                        {
                            if (Unit.Id > 0)
                            {
                                List<ItemAlternativeUnitsData> _matchingUnitsList = (from x in _altUnitsForProduct
                                                                                     where x.AlternativeUnit.Id.Equals(Unit.Id)
                                                                                     select x).ToList();
                                if (_matchingUnitsList != null && _matchingUnitsList.Count == 0)
                                {
                                    if (Unit.Id != _mstBaseUnitData.BaseUnit.Id)
                                    {
                                        Unit = _mstBaseUnitData.BaseUnit;
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("FreeUnit"))
                    {
                        if (FreeUnit == null)
                        {
                            FreeUnit = new CommonMstData();
                        }
                        // Same conversion lookup as Unit, for the free-quantity unit; the FreeCF
                        // branch does nothing further. Unlike Unit, a free unit missing from the
                        // product's units is not replaced.
                        MstBaseUnitData _mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        List<ItemAlternativeUnitsData> _altUnitsForProduct = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                        if (_mstBaseUnitData.BaseUnit.Id == FreeUnit.Id)
                        {
                            FreeCF = 1;
                        }
                        else
                        {
                            foreach (ItemAlternativeUnitsData _altUnit in _altUnitsForProduct)
                            {
                                if (_altUnit.AlternativeUnit.Id == FreeUnit.Id)
                                {
                                    FreeCF = _altUnit.ConversionFactor;
                                    break;
                                }
                            }
                        }
                        // Rates are fetched here as well; the lookup filters on Unit, not
                        // FreeUnit.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Example: 3 boxes with CF 12 give QtyInBase 36. Gross is not rebuilt
                        // here; it picks up the new base quantity on the next Qty or Rate change.
                        QtyInBase = qty * cf;
                    }
                    else if (propertyName.Equals("FreeCF"))
                    {
                    }
                    else if (propertyName.Equals("FreeQty"))
                    {
                        // Footer FreeQty is the sum over every row in the view model's body
                        // collection.
                        _viewModel._footerData.FreeQty = (from x in _viewModel._bodyDataSource
                                                          select x.FreeQty).Sum();
                    }
                    else if (propertyName.Equals("NoofPacks"))
                    {
                        // Rows tied to a pending document distribute packs over pending size
                        // balances; other rows recompute size quantities through SetSizeWiseQtys.
                        if (PendingId > 0)
                        {
                            SetSizeWiseDataSourceForMRFromProduction();
                        }
                        else
                        {
                            SetSizeWiseQtys();
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // For a material-receipt-from-production pending, a Qty above the pending
                        // balance is rejected by resetting it to zero; e.g. balance 40 and Qty 50
                        // give 0. The reset re-enters this branch, so the nested call recalculates
                        // with zero and this outer call then repeats the chain with the zeroed
                        // field.
                        if (PendingQty > decimal.Zero && PendingId > 0)
                        {
                            if (PendingId > 0)
                            {
                                if (PendingTypeId.Equals(Convert.ToInt32(PendingType.MaterialReceiptFromProduction)))
                                {

                                    if (PendingBalanceQty < Qty)
                                    {
                                        Qty = decimal.Zero;
                                    }
                                }
                            }

                        }

                        // Against an invoice, Qty may not exceed the invoiced quantity less what
                        // was already returned: invoiced 10 and returned 4 means any Qty above 6
                        // is reset to zero.
                        if (InvQty > decimal.Zero)
                        {
                            decimal _invRetQty = invQty - ReturnQty;
                            if (_invRetQty < qty)
                            {
                                Qty = decimal.Zero;
                            }
                        }


                        // Order matters from here: QtyInBase before Gross (GetGross may use it),
                        // Gross before Disc, Disc before AddlDisc and totals, and AssVal before
                        // SetInclFields, which reads it. Assigning Disc runs the Disc branch,
                        // which sets AddlDiscBase to Gross minus Disc.
                        QtyInBase = qty * cf;
                        MRPAmount = qty * mrp;
                        Gross = GetGross();
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        Disc = gross * discRate / 100;
                        DiscInCC = disc * _viewModel._headerData.ExchangeRate;
                        // Defaults to the full rate; a per-quantity slab in the disc structure
                        // lowers it in the next calls.
                        RateMinusDiscPerQty = rate;
                        // Disc-structure lookups may replace DiscRate (re-running SetDisc) or set
                        // Disc directly from a per-quantity amount.
                        GetDiscRateUsingDiscStructureProperties();
                        GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice();
                        AddlDisc = addlDiscBase * addlDiscRate / 100;
                        TotalDisc = disc + addlDisc;
                        GrossMinusDisc = gross - totalDisc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;

                        // Worked example, exclusive header, not on MRP, no disc structure: Qty 10,
                        // Rate 50, DiscRate 10, AddlDiscRate 5, VATRate 5. Gross 500, Disc 50,
                        // AddlDiscBase 450, AddlDisc 22.5, TotalDisc 72.5, GrossMinusDisc 427.5,
                        // AssVal 427.5; the AssVal branch then gives VAT 21.38 and Net 448.88.
                        assessableVal = GetAssessableValue();

                        AssVal = Math.Round(assessableVal, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                        // TotalWeight is the base quantity times the unit weight taken from
                        // base-unit data.
                        TotalWeight = qtyInBase * unitWeight;

                        SetInclFields();

                        // Margin figures against MRP, per unit and for the whole line.
                        MRPMinusRate = mrp - rate;
                        MRPAmountMinusGross = MRPAmount - Gross;
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // An MRP change alters MRPAmount and, for on-MRP products, the tax base,
                        // so AssVal is recomputed to re-run taxes.
                        MRPMinusRate = mrp - rate;
                        MRPAmount = qty * mrp;
                        MRPAmountMinusGross = MRPAmount - Gross;

                        assessableVal = GetAssessableValue();
                        AssVal = Math.Round(assessableVal, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("MRPAmount"))
                    {
                        // Footer MRPAmount is the sum over every row of the body collection.
                        _viewModel._footerData.MRPAmount = (from x in _viewModel._bodyDataSource
                                                            select x.MRPAmount).Sum();
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // SetDisc checks the new rate and sets Disc, or resets DiscRate to zero.
                        SetDisc();
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // The additional discount is taken on the amount left after the first
                        // discount; AddlDisc itself keeps its amount until AddlDiscRate changes or
                        // the Qty/Rate branch recomputes it. SetInclFields reads AssVal as stored,
                        // before it is recomputed just below.
                        AddlDiscBase = gross - disc;
                        DiscInCC = disc * _viewModel._headerData.ExchangeRate;
                        TotalDisc = disc + addlDisc;
                        GrossMinusDisc = gross - totalDisc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                        SetInclFields();

                        assessableVal = GetAssessableValue();

                        AssVal = Math.Round(assessableVal, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("AddlDiscRate"))
                    {
                        // SetAddlDisc checks the rate against the same limits as DiscRate.
                        SetAddlDisc();
                    }
                    else if (propertyName.Equals("AddlDisc"))
                    {
                        // Same totals and assessable-value rebuild as the Disc branch, without
                        // touching AddlDiscBase.
                        TotalDisc = disc + addlDisc;
                        GrossMinusDisc = gross - totalDisc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                        SetInclFields();

                        assessableVal = GetAssessableValue();

                        AssVal = Math.Round(assessableVal, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Tax rate changes matter here because inclusive pricing backs VAT and CST
                        // out of the assessable value; assigning AssVal then re-runs taxes and
                        // Net. The four rate branches that follow work the same way.
                        assessableVal = GetAssessableValue();

                        AssVal = Math.Round(assessableVal, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        assessableVal = GetAssessableValue();

                        AssVal = Math.Round(assessableVal, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        assessableVal = GetAssessableValue();

                        AssVal = Math.Round(assessableVal, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        assessableVal = GetAssessableValue();

                        AssVal = Math.Round(assessableVal, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        assessableVal = GetAssessableValue();

                        AssVal = Math.Round(assessableVal, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // Taxes are computed from the unrounded assessable value, not the rounded
                        // AssVal. EdCess and SHEdCess are percentages of ST: ST 100 with
                        // EdCessRate 2 gives EdCess 2.
                        assessableVal = GetAssessableValue();

                        ST = Math.Round(((assessableVal * stRate) / 100), 2);
                        EdCess = Math.Round(((st * edCessRate) / 100), 2);
                        SHEdCess = Math.Round(((st * shEdCessRate) / 100), 2);
                        // On-MRP products take VAT and CST from MRPAmount instead of the
                        // assessable value.
                        if (OnMRP)
                        {
                            if (_viewModel._headerData.Inclusive)
                            {
                                // Inclusive MRP: the combined rate is backed out before each rate
                                // is applied, without rounding. MRPAmount 1050, VATRate 5, CSTRate
                                // 0: 1050 × 100 / 105 = 1000, so VAT 50 and CST 0.
                                if (VATRate != decimal.Zero)
                                    VAT = ((mrpAmount * 100) / (100 + vatRate + cstRate) * vatRate / 100);
                                else
                                    VAT = decimal.Zero;

                                if (CSTRate != decimal.Zero)
                                    CST = ((mrpAmount * 100) / (100 + vatRate + cstRate) * cstRate / 100);
                                else
                                    CST = decimal.Zero;
                            }
                            else
                            {
                                // Exclusive MRP: VAT and CST are added on top of MRPAmount,
                                // rounded to two places.
                                VAT = Math.Round((mrpAmount * vatRate / 100), 2);
                                CST = Math.Round((mrpAmount * cstRate / 100), 2);
                            }
                        }
                        else
                        {
                            VAT = Math.Round((assessableVal * vatRate / 100), 2);
                            CST = Math.Round((assessableVal * cstRate / 100), 2);
                        }
                        // Net is the unrounded assessable value plus ST, both cesses, VAT and CST,
                        // rounded to two places; the footer refresh comes after so its totals
                        // include this row's new Net.
                        Net = Math.Round((assessableVal + st + edCess + shEdCess + vat + cst), 2);
                        VATInCC = vat * _viewModel._headerData.ExchangeRate;
                        NetInCC = net * _viewModel._headerData.ExchangeRate;
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("ST") || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess"))
                    {
                        // TotalST is service tax plus both cesses, refreshed as each of the three
                        // amounts is set.
                        TotalST = st + edCess + shEdCess;
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Distributes NoofPacks over pending size rows for a row tied to a pending document. Runs
        /// only for pack-wise products when the packs asked for do not exceed PendingBalancePacks;
        /// otherwise row quantities and Qty stay as they were.
        /// </summary>
        private void SetSizeWiseDataSourceForMRFromProduction()
        {
            if (IsPacksWiseOrder == 1)
            {
                if (noofPacks <= pendingBalancePacks)
                {
                    // Rows are grouped by size; rows without a size id are skipped here but still
                    // counted in the final Qty sum.
                    List<long> lstSizeIds = (from x in SizesDataSource
                                             where x.Size.Id > 0
                                             select x.Size.Id).Distinct().ToList();

                    if (lstSizeIds != null && lstSizeIds.Count > 0)
                    {
                        foreach (long _sizeId in lstSizeIds)
                        {
                            List<ProductsSizeWiseQtyData> lstSizeWiseDataSource = (from x in SizesDataSource
                                                                                   where x.Size.Id.Equals(_sizeId)
                                                                                   select x).ToList();

                            if (lstSizeWiseDataSource != null && lstSizeWiseDataSource.Count > 0)
                            {
                                // Within one size, rows are filled in list order up to
                                // SizesQtyPerPack × NoofPacks; the row that would overshoot gets
                                // the remainder and every later row of that size gets zero.
                                bool assertLimitReached = false;
                                decimal actualSizeIdQty = decimal.Zero;
                                foreach (ProductsSizeWiseQtyData psr in lstSizeWiseDataSource)
                                {
                                    if (assertLimitReached)
                                    {
                                        psr.Qty = 0;
                                        continue;
                                    }

                                    // Example: SizesQtyPerPack 6 and 2 packs give a target of 12.
                                    // Pending balances 5, 4 and 8 yield 5, then 4 (running total
                                    // 9), then the remainder 3, after which further rows get 0.
                                    // The target uses each row's own SizesQtyPerPack.
                                    if (psr.PendingBalQty > ((psr.SizesQtyPerPack * noofPacks) - actualSizeIdQty))
                                    {
                                        psr.Qty = ((psr.SizesQtyPerPack * noofPacks) - actualSizeIdQty);

                                        assertLimitReached = true;
                                    }
                                    else
                                    {
                                        psr.Qty = psr.PendingBalQty;
                                        actualSizeIdQty += psr.Qty;
                                    }
                                }
                            }
                        }
                        // Qty becomes the sum of all size rows, which runs the Qty/Rate branch
                        // including its pending-balance cap.
                        Qty = (from x in SizesDataSource
                               select x.Qty).Sum();
                    }
                }
            }
              

        }
        /// <summary>
        /// Asks the database, through the ItemAlternativeUnits procedure with the Select type,
        /// whether orders for this product are pack-wise. Returns 0 without a product, on an empty
        /// response, or when the response has no child elements; a non-empty response that is not
        /// well-formed XML makes XElement.Parse throw.
        /// </summary>
        private long CheckProductOrdersArePacksWiseOrNot()
        {
            long result = 0;

            if (Product != null && Product.Id > 0)
            {
                XElement _prodXEle = new XElement("ProductsData",
                                                    new XAttribute("ProductId", Product.Id),
                                                    new XAttribute("TypeId", Convert.ToInt32(MstTypeId.ProductionItem)));

                string _respProdXEle = new DataConnHelper().GetResultFromDataBase(SPName.ItemAlternativeUnits.ToString(), _prodXEle, TransType.Select.ToString());
                if (!string.IsNullOrEmpty(_respProdXEle))
                {
                    XElement _xEle = XElement.Parse(_respProdXEle);
                    if (_xEle.HasElements)
                    {
                        // When several child elements carry IsPacksWiseOrder, the last one's value
                        // is returned.
                        foreach (var creElement in _xEle.Elements())
                        {
                            if (creElement.Attribute("IsPacksWiseOrder") != null)
                                result = Convert.ToInt64(creElement.Attribute("IsPacksWiseOrder").Value);

                        }
                    }
                }
            }
            return result;

        }
        /// <summary>
        /// Sets size-row quantities for pack-wise products in one of two ways, chosen by menu and
        /// edit state, then writes their sum to Qty. Does nothing for products that are not
        /// pack-wise or for other menus.
        /// </summary>
        private void SetSizeWiseQtys()
        {
            if (IsPacksWiseOrder == 1)
            {
                // Fresh entry (the order menu, or the sales voucher when not filling from edit
                // mode) rebuilds rows from the size set; the else-if below therefore covers the
                // sales voucher during edit-mode filling.
                if ((_viewModel._menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZAOrder)) || (_viewModel._menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZASalesVoucher) && !_viewModel._editModeFilling))
                {
                    if (SizeSet != null && SizeSet.Id > 0)
                    {
                        XElement _prodSizeSetWisexEle = new XElement("ProductsData",
                                                           new XAttribute("SizeSetId", SizeSet.Id));

                        string _responeXEle = new DataConnHelper().GetResultFromDataBase(SPName.ItemAlternativeUnits.ToString(), _prodSizeSetWisexEle, TransType.SelectProductionSizeSetWise.ToString());
                        if (!string.IsNullOrEmpty(_responeXEle))
                        {
                            XElement _xEle = XElement.Parse(_responeXEle);
                            if (_xEle != null)
                            {
                                // Rows are cleared only after a non-empty response, so an empty
                                // response leaves the earlier rows in place.
                                SizesDataSource.Clear();
                                foreach (var creElement in _xEle.Elements())
                                {
                                    ProductsSizeWiseQtyData productSizeWise = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());
                                    if (creElement.Attribute("SizeId") != null)
                                        productSizeWise.Size = lh.GetMasterDataFromDataBaseUsingMstId(creElement.Attribute("SizeId").Value);
                                    // Each row's Qty is NoofPacks times the row's Sequence
                                    // attribute, e.g. 3 packs × 4 = 12; rows without that
                                    // attribute get no quantity set here.
                                    if (creElement.Attribute("Sequence") != null)
                                        productSizeWise.Qty = (noofPacks * Convert.ToDecimal(creElement.Attribute("Sequence").Value));

                                    SizesDataSource.Add(productSizeWise);
                                }
                                Qty = (from x in SizesDataSource
                                       select x.Qty).Sum();
                            }
                        }
                    }
                }
                else if (_viewModel._menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZASalesVoucher))
                {
                    // Rescales the existing pending rows in proportion: a row's quantity per pack
                    // is its PendingBalQty divided by PendingBalancePacks. Example: balance 30
                    // over 5 packs is 6 per pack, so 2 packs give 12. Rows without a pending
                    // balance keep their Qty, and asking for more packs than pending leaves
                    // everything unchanged.
                    if (noofPacks <= pendingBalancePacks)
                    {

                        foreach (ProductsSizeWiseQtyData psrDO in SizesDataSource)
                        {
                            if (psrDO.PendingBalQty > decimal.Zero)
                            {
                                if (pendingBalancePacks > decimal.Zero)
                                {
                                    decimal everySizeQtyDevider = (psrDO.PendingBalQty / pendingBalancePacks);
                                    psrDO.Qty = everySizeQtyDevider * noofPacks;
                                }
                            }
                        }
                        Qty = (from x in SizesDataSource
                               select x.Qty).Sum();

                    }
                }
            }
        }
        /// <summary>
        /// Turns DiscRate into Disc = Gross × DiscRate / 100 after a permission check. When
        /// ValidationForAdminUser is true the rate must pass DiscPercValidation; otherwise it must
        /// not exceed the session's _userMaxDiscRate. A failed check sets DiscRate to zero, which
        /// re-enters through the DiscRate branch and lands in the zero case, clearing Disc and
        /// DiscInCC. Example: limit 10 and rate 15 give Disc 0.
        /// </summary>
        private void SetDisc()
        {
            if (DiscRate != decimal.Zero)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(discRate))
                    {
                        Disc = gross * discRate / 100;
                        DiscInCC = disc * _viewModel._headerData.ExchangeRate;
                    }
                    else
                    {
                        DiscRate = decimal.Zero;
                    }
                }
                else
                {
                    if (DiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        Disc = gross * discRate / 100;
                        DiscInCC = disc * _viewModel._headerData.ExchangeRate;
                    }
                    else
                    {
                        DiscRate = decimal.Zero;
                    }
                }
            }
            else
            {
                Disc = decimal.Zero;
                DiscInCC = decimal.Zero;
            }
        }

        /// <summary>
        /// Same rules as SetDisc for the additional discount, computed on AddlDiscBase (Gross minus
        /// Disc). A rejected rate is reset to zero, which re-enters and clears AddlDisc; every
        /// AddlDisc assignment then rebuilds totals and the assessable value.
        /// </summary>
        private void SetAddlDisc()
        {
            if (AddlDiscRate != decimal.Zero)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(AddlDiscRate))
                    {
                        AddlDisc = addlDiscBase * addlDiscRate / 100;
                    }
                    else
                    {
                        AddlDiscRate = decimal.Zero;
                    }
                }
                else
                {
                    if (AddlDiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        AddlDisc = addlDiscBase * addlDiscRate / 100;
                    }
                    else
                    {
                        AddlDiscRate = decimal.Zero;
                    }
                }
            }
            else
            {
                AddlDisc = decimal.Zero;
            }
        }

        /// <summary>
        /// Fills the Incl* fields: for an inclusive header they are the tax-free equivalents of the
        /// entered amounts, otherwise plain copies. With an inclusive header and a Qty of zero or
        /// less, the fields are left as they were.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                if (qty > 0)
                {
                    // Gross is divided by one plus all tax rates, with the cesses taken as a share
                    // of ST. Example: Gross 1100, VATRate 10, no other taxes: InclGross 1000 and,
                    // for Qty 10, InclRate 100.
                    InclGross = gross * 100 / (100 + stRate + stRate * (edCessRate + shEdCessRate) / 100 + vatRate + cstRate);
                    if (qty > decimal.Zero)
                    {
                        InclRate = inclGross / qty;
                    }
                    else
                    {
                        InclRate = rate;
                    }
                    // Reads AssVal as currently stored.
                    InclTotalDisc = inclGross - assVal;

                    if (gross > decimal.Zero)
                    {
                        // Discounts are scaled by InclGross / Gross: Disc 110 on Gross 1100 with
                        // InclGross 1000 gives InclDisc 100. A zero Gross copies Disc unchanged;
                        // the additional discount follows the same rule against AddlDiscBase.
                        InclDisc = (inclGross * disc) / gross;
                    }
                    else
                    {
                        InclDisc = disc;
                    }
                    InclAddlDiscBase = (inclGross - inclDisc);
                    if (addlDiscBase > decimal.Zero)
                    {
                        InclAddlDisc = (inclAddlDiscBase * addlDisc) / addlDiscBase;
                    }
                    else
                    {
                        InclAddlDisc = addlDisc;
                    }
                }
            }
            else
            {
                // Exclusive header: each Incl* field equals its plain value.
                InclGross = gross;
                InclRate = rate;
                InclTotalDisc = totalDisc;
                InclDisc = disc;
                InclAddlDiscBase = addlDiscBase;
                InclAddlDisc = addlDisc;
            }
        }

        /// <summary>
        /// Returns the stock balance of a product at one branch, location and storage bin. All four
        /// ids must be positive; otherwise, when no balances exist, or when none matches all three
        /// places, the result is zero. With several matches the first in the list is used.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> _stockBalDataList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (_stockBalDataList != null && _stockBalDataList.Count > 0)
                {
                    List<ItemBalanceData> _filteredStockBalData = (from x in _stockBalDataList
                                                                   where x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)
                                                                   select x).ToList();
                    if (_filteredStockBalData != null && _filteredStockBalData.Count > 0)
                    {
                        return _filteredStockBalData[0].Balance;
                    }
                }
                else
                    return decimal.Zero;
            }
            return decimal.Zero;
        }


        /// <summary>
        /// Sets VAT, CST, ST and cess rates and OnMRP for the row from the header's tax class and
        /// date. The product's own taxes are tried first; with none and group-wise taxes enabled,
        /// the taxes stored on Product.ParentId are tried; every other path zeroes all five rates
        /// and clears OnMRP. Each rate assignment re-runs the assessable value and taxes.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime _headerDate = _viewModel._headerData.Date;

            CommonMstData _tempTaxClass = _viewModel._headerData.TaxClass;
            if (_tempTaxClass.Id > 0)
            {
                List<ItemTaxesData> _tempTaxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);

                if (_tempTaxesDataSource != null && _tempTaxesDataSource.Count > 0)
                {
                    SetProductTaxes(_headerDate, _tempTaxClass, _tempTaxesDataSource);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        _tempTaxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                        if (_tempTaxesDataSource != null && _tempTaxesDataSource.Count > 0)
                        {
                            SetProductTaxes(_headerDate, _tempTaxClass, _tempTaxesDataSource);
                        }
                        else
                        {
                            VATRate = decimal.Zero;
                            CSTRate = decimal.Zero;
                            STRate = decimal.Zero;
                            EdCessRate = decimal.Zero;
                            SHEdCessRate = decimal.Zero;
                            OnMRP = false;
                        }
                    }
                    else
                    {
                        VATRate = decimal.Zero;
                        CSTRate = decimal.Zero;
                        STRate = decimal.Zero;
                        EdCessRate = decimal.Zero;
                        SHEdCessRate = decimal.Zero;
                        OnMRP = false;
                    }
                }

            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                EdCessRate = decimal.Zero;
                SHEdCessRate = decimal.Zero;
                OnMRP = false;
            }
        }

        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Keeps entries effective on or before the header date for the header's tax class,
            // newest first, so the first entry is the one in force: of two entries both before the
            // header date, the later one applies.
            IEnumerable<ItemTaxesData> _filteredTaxesData = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            List<ItemTaxesData> taxList = _filteredTaxesData.ToList();
            if (taxList != null && taxList.Count > 0)
            {
                // The tax rate record is resolved from the session's cached tax rates; an empty
                // cache or no match zeroes the rates just as having no tax entry does.
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    List<TalleTor.DataModel.TaxRatesData> _taxRates = (from x in LoginUserSession._taxRatesDataList
                                                    where x.BaseData.Id.Equals(taxList[0].TaxRates.Id)
                                                    select x).ToList();

                    if (_taxRates.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData _tempTaxRates = _taxRates[0];
                        // Only OnMRP, VATRate and CSTRate are taken from the record; STRate,
                        // EdCessRate and SHEdCessRate keep whatever values they already have.
                        OnMRP = _tempTaxRates.OnMRP;
                        VATRate = _tempTaxRates.VATRate;
                        CSTRate = _tempTaxRates.CSTRate;

                        // Posting accounts: records flagged DoesNotPostToSalesAccount name their
                        // own sales-side accounts; otherwise each tax with a positive rate posts
                        // to the row's ContraAccount, and taxes with a zero rate keep their
                        // previous account id.
                        if (_tempTaxRates.DoesNotPostToSalesAccount)
                        {
                            STAccountId = _tempTaxRates.ServiceTaxAccountIdForSales;
                            EdCessAccountId = _tempTaxRates.EdCessAccountIdForSales;
                            SHEdCessAccountId = _tempTaxRates.SHEdCessAccountIdForSales;
                            VATAccountId = _tempTaxRates.VATAccountIdForSales;
                            CSTAccountId = _tempTaxRates.CSTAccountIdForSales;
                        }
                        else
                        {
                            if (STRate > decimal.Zero)
                                STAccountId = contraAccount.Id;
                            if (EdCessRate > decimal.Zero)
                                EdCessAccountId = contraAccount.Id;
                            if (SHEdCessRate > decimal.Zero)
                                SHEdCessAccountId = contraAccount.Id;
                            if (VATRate > decimal.Zero)
                                VATAccountId = contraAccount.Id;
                            if (CSTRate > decimal.Zero)
                                CSTAccountId = contraAccount.Id;
                        }
                    }
                    else
                    {
                        VATRate = decimal.Zero;
                        CSTRate = decimal.Zero;
                        STRate = decimal.Zero;
                        EdCessRate = decimal.Zero;
                        SHEdCessRate = decimal.Zero;
                        OnMRP = false;
                    }
                }
                else
                {
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    EdCessRate = decimal.Zero;
                    SHEdCessRate = decimal.Zero;
                    OnMRP = false;
                }
            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                EdCessRate = decimal.Zero;
                SHEdCessRate = decimal.Zero;
                OnMRP = false;
            }
        }

        /// <summary>
        /// Picks the row's ContraAccount from the product's preferred sales account when that
        /// account is in the view model's contra account list; otherwise the header's contra
        /// account, or an empty record. Each assignment runs the ContraAccount branch, which
        /// refreshes tax rates.
        /// </summary>
        public void SetSalesAccountWhenProductChanged(ItemPreferencesData preferencesData)
        {
            List<CommonMstData> _match = (from x in _viewModel.ContraAccountList
                                          where x.Id.Equals(preferencesData.SalesAccount.BaseData.Id)
                                          select x).ToList();
            if (_match != null && _match.Count > 0)
            {
                // Every match is visited; a match with a positive id assigns the first match, and
                // a match with id zero or less falls back to the header account or an empty
                // record.
                foreach (CommonMstData element in _match)
                {
                    if (element.Id > 0)
                    {
                        ContraAccount = _match[0];
                    }
                    else
                    {
                        if (_viewModel._headerData.ContraAccount.Id > 0)
                        {
                            ContraAccount = _viewModel._headerData.ContraAccount;
                        }
                        else
                        {
                            // Null first goes through the null branch, which installs an empty
                            // record; the second assignment installs another empty record.
                            ContraAccount = null;
                            ContraAccount = new CommonMstData();
                        }
                    }
                }
            }
            else
            {
                if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
                {
                    ContraAccount = _viewModel._headerData.ContraAccount;
                }
                else
                {
                    ContraAccount = null;
                    ContraAccount = new CommonMstData();
                }
            }
        }

        /// <summary>
        /// Loads MRP, Rate, MinRate, MaxRate, NLC and DiscRate for the row's product and unit from
        /// the header's price list, using the entry effective on the header date. Without a price
        /// list, without stored rates (or with DoNotFetchRatesFromProductMst set), or without a
        /// matching entry, the values are zeroed. On each path DiscRate may then be replaced by the
        /// footer's BillDiscRate and by the disc structure.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime _headerDate = _viewModel._headerData.Date;
            long _headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (_headerPriceListId > 0)
            {
                List<ItemRatesData> _ratesDataEntry = new List<ItemRatesData>();
                if (!LoginUserOptions.DoNotFetchRatesFromProductMst)
                    _ratesDataEntry = _mph.GetMstRatesDataByGivenId(Product.Id);

                if (_ratesDataEntry.Count > 0)
                {
                    // Filtered by effective date, price list and the current unit field, newest
                    // first; because unit is read here, callers set Unit before calling.
                    IEnumerable<ItemRatesData> _filteredRatesData = _ratesDataEntry.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= _headerDate).Where(rd => rd.PriceList.Id.Equals(_headerPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                    List<ItemRatesData> rateList = _filteredRatesData.ToList();

                    if (rateList.Count > 0)
                    {
                        // Assignment order drives the cascade: MRP runs the MRP branch, Rate runs
                        // the full Qty/Rate calculation with the old DiscRate, and the DiscRate
                        // assignments afterwards run SetDisc on the new gross.
                        MRP = rateList[0].MRP;
                        Rate = rateList[0].Rate;
                        MinRate = rateList[0].MinRate;
                        MaxRate = rateList[0].MaxRate;
                        NLC = rateList[0].NLC;

                        // DiscRate is set and then set again from either BillDiscRate (row-wise
                        // bill discount) or the same price-list value; each assignment runs
                        // SetDisc.
                        DiscRate = rateList[0].DiscRate;
                        if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            DiscRate = _viewModel._footerData.BillDiscRate;
                        }
                        else
                        {
                            DiscRate = rateList[0].DiscRate;
                        }
                        if (LoginUserOptions.EnableDiscStructureInSales)
                        {
                            GetDiscRateUsingDiscStructureProperties();
                            GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice();
                        }
                    }
                    else
                    {
                        // No entry matches date, price list and unit: all rate fields are zeroed,
                        // then the discount options apply as above.
                        MRP = 0;
                        Rate = 0;
                        MinRate = 0;
                        MaxRate = 0;
                        NLC = 0;

                        DiscRate = 0;
                        if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            DiscRate = _viewModel._footerData.BillDiscRate;
                        }
                        else
                        {
                            DiscRate = 0;
                        }

                        if (LoginUserOptions.EnableDiscStructureInSales)
                        {
                            GetDiscRateUsingDiscStructureProperties();
                            GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice();
                        }
                    }
                }
                else
                {
                    // The product has no stored rates, or fetching them is disabled.
                    MRP = decimal.Zero;
                    Rate = decimal.Zero;
                    MinRate = decimal.Zero;
                    MaxRate = decimal.Zero;
                    NLC = decimal.Zero;

                    DiscRate = decimal.Zero;
                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        DiscRate = 0;
                    }

                    if (LoginUserOptions.EnableDiscStructureInSales)
                    {
                        GetDiscRateUsingDiscStructureProperties();
                        GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice();
                    }
                }
            }
            else
            {
                // The header has no price list.
                MRP = 0;
                Rate = 0;
                MinRate = 0;
                MaxRate = 0;
                NLC = 0;

                DiscRate = 0;
                if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                {
                    DiscRate = _viewModel._footerData.BillDiscRate;
                }
                else
                {
                    DiscRate = 0;
                }

                if (LoginUserOptions.EnableDiscStructureInSales)
                {
                    GetDiscRateUsingDiscStructureProperties();
                    GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice();
                }
            }
        }

        /// <summary>
        /// Example: Qty 2 boxes with CF 12 and Rate 5: base-quantity pricing gives 24 × 5 = 120,
        /// otherwise 2 × 5 = 10. Relies on QtyInBase having been refreshed first.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return (qtyInBase * rate);
            }
            else
                return (qty * rate);
        }

        /// <summary>
        /// Applies the header's disc structure to the row. The first entry of the structure decides
        /// the kind: QtyBase 0 means a flat rate per product or product group, any other value
        /// means quantity slabs. Nothing happens unless the option is on, the session list has
        /// entries, and both the structure and product ids are positive.
        /// </summary>
        private void GetDiscRateUsingDiscStructureProperties()
        {
            if (LoginUserOptions.EnableDiscStructureInSales)
            {
                if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                {
                    if (_viewModel._headerData.DiscStructure.Id > 0 && Product.Id > 0)
                    {
                        List<DiscStructureMstData> _filteredData = LoginUserSession._discStructureMstDataList.Where(x => x.MstId.Equals(_viewModel._headerData.DiscStructure.Id)).ToList();
                        if (_filteredData != null && _filteredData.Count > 0)
                        {

                            if (_filteredData[0].QtyBase == 0)
                            {
                                // Flat mode: the newest entry effective on the header date for the
                                // product or its Group id sets DiscRate; with no entry, DiscRate
                                // is unchanged.
                                List<DiscStructureMstData> _tempdiscStructureSourceList = (from x in _filteredData
                                                                                           where x.EffectiveFrom <= _viewModel._headerData.Date && (x.ItemId.Equals(Product.Id) || x.ItemId.Equals(Product.Group.Id))
                                                                                           orderby x.EffectiveFrom descending
                                                                                           select x).ToList();
                                if (_tempdiscStructureSourceList != null && _tempdiscStructureSourceList.Count > 0)
                                {
                                    DiscRate = _tempdiscStructureSourceList[0].DiscRate;
                                }
                            }
                            else
                            {
                                if (Qty > decimal.Zero)
                                {
                                    // The second OrderByDescending re-sorts the whole sequence by
                                    // slab Qty, and LINQ sorting is stable, so ties keep the
                                    // newest-first order; the first element is the highest slab
                                    // not above Qty. Example: slabs at 10 and 50 with Qty 30 pick
                                    // the 10 slab. Entries for the product or its ParentId count.
                                    IEnumerable<DiscStructureMstData> _discStructureSourceFilteredData = _filteredData.OrderByDescending(rd => rd.EffectiveFrom).OrderByDescending(rd => rd.Qty).Where(rd => rd.EffectiveFrom <= _viewModel._headerData.Date).Where(rd => (decimal)rd.Qty <= Qty).Where(rd => rd.ItemId.Equals(Product.Id) || rd.ItemId.Equals(Product.ParentId));
                                    if (_discStructureSourceFilteredData != null)
                                    {
                                        List<DiscStructureMstData> dataList = _discStructureSourceFilteredData.ToList();
                                        if (dataList != null && dataList.Count > 0)
                                        {
                                            // A slab with a percentage sets DiscRate; a slab
                                            // without one clears a positive DiscRate and charges
                                            // DiscPerQty per unit: DiscPerQty 2 and Qty 30 give
                                            // Disc 60, and Rate 50 gives RateMinusDiscPerQty 48.
                                            if (dataList[0].DiscRate > decimal.Zero)
                                                DiscRate = dataList[0].DiscRate;
                                            else
                                            {
                                                if (DiscRate > decimal.Zero)
                                                {
                                                    DiscRate = decimal.Zero;
                                                }
                                                Disc = (dataList[0].DiscPerQty * Qty);
                                                RateMinusDiscPerQty = Rate - dataList[0].DiscPerQty;
                                            }
                                        }
                                        else
                                        {
                                            // No slab reached: DiscRate goes back to the
                                            // price-list rate.
                                            SetDiscRateInDiscStructure();
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Restores DiscRate from the newest price-list entry for the header date, price list and
        /// unit, or zero when none matches. When the product has no rates, or fetching is disabled,
        /// DiscRate is left unchanged.
        /// </summary>
        public void SetDiscRateInDiscStructure()
        {
            DateTime _headerDate = _viewModel._headerData.Date;
            long _headerPriceListId = _viewModel._headerData.PriceList.Id;
            List<ItemRatesData> _ratesDataEntry = new List<ItemRatesData>();
            if (!LoginUserOptions.DoNotFetchRatesFromProductMst)
                _ratesDataEntry = _mph.GetMstRatesDataByGivenId(Product.Id);

            if (_ratesDataEntry != null && _ratesDataEntry.Count > 0)
            {
                IEnumerable<ItemRatesData> _filteredRatesData = _ratesDataEntry.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= _headerDate).Where(rd => rd.PriceList.Id.Equals(_headerPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                List<ItemRatesData> rateList = _filteredRatesData.ToList();

                if (rateList.Count > 0)
                {
                    DiscRate = rateList[0].DiscRate;
                }
                else
                {
                    DiscRate = decimal.Zero;
                }
            }
        }
        /// <summary>
        /// The slab logic of GetDiscRateUsingDiscStructureProperties, applied only when the header
        /// is against an invoice, the row has an invoiced quantity, and the structure's first entry
        /// has QtyBase 1. Unlike that method, when no slab is reached DiscRate is left unchanged.
        /// </summary>
        public void GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice()
        {
            if (_viewModel._headerData.AgainstInvNo)
            {
                if (LoginUserOptions.EnableDiscStructureInSales)
                {
                    if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                    {
                        if (_viewModel._headerData.DiscStructure.Id > 0 && Product.Id > 0 && InvQty > decimal.Zero)
                        {
                            List<DiscStructureMstData> _filteredData = LoginUserSession._discStructureMstDataList.Where(x => x.MstId.Equals(_viewModel._headerData.DiscStructure.Id)).ToList();
                            if (_filteredData != null && _filteredData.Count > 0)
                            {
                                if (_filteredData[0].QtyBase == 1)
                                {
                                    if (Qty > decimal.Zero)
                                    {
                                        IEnumerable<DiscStructureMstData> _discStructureSourceFilteredData = _filteredData.OrderByDescending(rd => rd.EffectiveFrom).OrderByDescending(rd => rd.Qty).Where(rd => rd.EffectiveFrom <= _viewModel._headerData.Date).Where(rd => (decimal)rd.Qty <= Qty).Where(rd => rd.ItemId.Equals(Product.Id) || rd.ItemId.Equals(Product.ParentId));
                                        if (_discStructureSourceFilteredData != null)
                                        {
                                            List<DiscStructureMstData> dataList = _discStructureSourceFilteredData.ToList();
                                            if (dataList != null && dataList.Count > 0)
                                            {
                                                if (dataList[0].DiscRate > decimal.Zero)
                                                    DiscRate = dataList[0].DiscRate;
                                                else
                                                {
                                                    if (DiscRate > decimal.Zero)
                                                    {
                                                        DiscRate = decimal.Zero;
                                                    }
                                                    Disc = (dataList[0].DiscPerQty * Qty);
                                                    RateMinusDiscPerQty = Rate - dataList[0].DiscPerQty;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Taxable base of the line. For on-MRP products and exclusive headers it is Gross minus
        /// total discount; for inclusive headers VAT and CST are backed out: 1050 with VATRate 5
        /// and CSTRate 0 gives 1050 × 100 / 105 = 1000. ST and cess rates are not in this divisor,
        /// while SetInclFields includes them.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (OnMRP)
            {
                return gross - totalDisc;
            }
            else
            {
                if (_viewModel._headerData.Inclusive)
                {
                    return ((gross - totalDisc) * 100 / (100 + vatRate + cstRate));
                }
                else
                {
                    return gross - totalDisc;
                }
            }
        }

        /// <summary>
        /// Fills the descriptive product fields: the group name from the product record, the rest
        /// from the product's attribute data.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData _attribute = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = _attribute.Brand.Name;
            ProductCategory = _attribute.Category.Name;
            ProductSubCategory = _attribute.SubCategory.Name;
            ProductType = _attribute.Type.Name;
            ProductSubType = _attribute.SubType.Name;
            ProductStyle = _attribute.Style.Name;
            ProductVariant = _attribute.Variant.Name;
        }

    }
}
