using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Bindable line item whose setters drive the calculation engine in FirePropertyChanged; fields
    /// start at zero, empty strings or empty CommonMstData instances, and initializers do not
    /// notify.
    /// </summary>
    public class ProductionSalesBodyData : INotifyPropertyChanged
    {
        private decimal mrpMinusRate = 0;

        private decimal mrpAmountMinusGross = 0;

        private decimal inclRate = 0;

        private decimal addlDisc = 0;

        private decimal addlDiscRate = 0;

        private CommonMstData party = new CommonMstData();

        private decimal totalDisc = 0;

        private string pendingVNo = string.Empty;

        private decimal pendingQty = 0;

        private decimal pendingBalanceQty = 0;

        private decimal cf = 0;

        private int againestRNo = 0;

        private decimal invQty = 0;

        private decimal returnQty = 0;

        private decimal qty = 0;

        private decimal qtyInBase = 0;

        private decimal mrp = 0;

        private decimal mrpAmount = 0;

        private decimal rate = 0;

        private decimal gross = 0;

        private decimal edmRate = 0;

        private decimal edm = 0;

        private decimal avForED = 0;

        private decimal avForVAT = 0;

        private decimal discRate = 0;

        private decimal disc = 0;

        private decimal grossMinusDisc = 0;

        private decimal assVal = 0;

        private decimal customsDutyRate = 0;

        private decimal customsDuty = 0;

        private decimal bEDRate = 0;

        private decimal bED = 0;

        private decimal edCessRate = 0;

        private decimal edCess = 0;

        private decimal shEdCessRate = 0;

        private decimal shEdCess = 0;

        private decimal addlDutyRate = 0;

        private decimal addlDuty = 0;

        private decimal totalExcise = 0;

        private decimal vatRate = 0;

        private decimal vat = 0;

        private decimal cstRate = 0;

        private decimal cst = 0;

        private decimal totalTaxes = 0;

        private decimal net = 0;

        private CommonMstData product = new CommonMstData();

        private string imagePath = string.Empty;

        private string description = string.Empty;

        private decimal balance = 0;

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

        private CommonMstData executive = new CommonMstData();

        private string lineInfo = string.Empty;

        private CommonMstData storageBin = new CommonMstData();

        private CommonMstData reason = new CommonMstData();

        /// <summary>
        /// Public collection created empty for every line; nothing in this class reads or fills it.
        /// </summary>
        public ObservableCollection<RMAData> RMADataSource = new ObservableCollection<RMAData>();
        /// <summary>
        /// Owning view model; FirePropertyChanged and the helper methods dereference its
        /// _headerData, _footerData, _bodyDataSource and ContraAccountList, so it must be non-null
        /// and populated before calculated properties change.
        /// </summary>
        private ProductionSalesViewModel _viewModel;
        /// <summary>
        /// Created by the constructor and used for every master lookup, each keyed by a product id
        /// (or the product's ParentId for group-wise taxes).
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Date, due date, reference bill date and LR date all start at the moment the line object
        /// is constructed.
        /// </summary>
        private DateTime date = DateTime.Now;

        private DateTime dueDate = DateTime.Now;

        private string refBillNo = string.Empty;

        private DateTime refBillDate = DateTime.Now;

        private CommonMstData agent = new CommonMstData();

        private CommonMstData transporter = new CommonMstData();

        private CommonMstData voucherType = new CommonMstData();

        private string lrNo = string.Empty;

        private DateTime lrDate = DateTime.Now;

        private string broker = string.Empty;

        private string waybill = string.Empty;

        private string vehicle = string.Empty;

        private string driver = string.Empty;

        private string remarks = string.Empty;

        private long againestTransId = 0;

        private string pendingDate = string.Empty;

        private string pendingRefBillNo = string.Empty;

        private string pendingRefBillDate = string.Empty;

        private CommonMstData orderType = new CommonMstData();

        private CommonMstData transType = new CommonMstData();

        private MstType productsGroupMstType = new MstType();

        private CommonMstData grade = new CommonMstData();

        private long siPendingId = 0;

        private decimal siPendingSetOffQty = 0;

        /// <summary>
        /// The six *InCC amounts are written by SetCCColumnsValues and the DiscRate branch as the
        /// matching line amount multiplied by the header ExchangeRate.
        /// </summary>
        private decimal assValInCC = 0;
        private decimal gmdInCC = 0;
        private decimal netInCC = 0;
        private decimal vatInCC = 0;
        private decimal discInCC = 0;
        private decimal grossInCC = 0;

        /// <summary>
        /// Posting account ids for each tax, written by SetProductTaxes; they are plain public
        /// fields, so changing them raises no notification and triggers no recalculation.
        /// </summary>
        public long CustomsDutyAccountId = 0;
        public long BEDAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long AddlDutyAccountId = 0;
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        /// <summary>
        /// While non-zero, FirePropertyChanged skips every recalculation and null-guard branch
        /// except the Product lookup.
        /// </summary>
        private int fromPendings = 0;
        /// <summary>
        /// Starting the event with an empty handler keeps it non-null, so the null test in
        /// FirePropertyChanged passes and the recalculation runs even when no view is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private int pendingTypeId;

        private long pendingId;

        /// <summary>
        /// Captured once at construction as a 24-hour clock string; later assignments replace it as
        /// plain text.
        /// </summary>
        private string removelTime = String.Format("{0:HH:mm:ss}", DateTime.Now);

        private CommonMstData finishedGood = new CommonMstData();

        private decimal bOMQty = 0;

        private decimal bOMPercentage = 0;

        private decimal rmQty = 0;

        private decimal differAmount = 0;

        private int againestMenuItemId = 0;

        /// <summary>
        /// The four pp amounts are stored and announced only; FirePropertyChanged has no branch for
        /// their names, so they feed no calculation in this class.
        /// </summary>
        private decimal ppBED = 0;

        private decimal ppEdCess = 0;

        private decimal ppSHEdCess = 0;

        private decimal ppAddlDuty = 0;

        public decimal PPAddlDuty
        {
            get { return ppAddlDuty; }
            set
            {
                ppAddlDuty = value;
                FirePropertyChanged("PPAddlDuty");
            }
        }

        public decimal PPSHEdCess
        {
            get { return ppSHEdCess; }
            set
            {
                ppSHEdCess = value;
                FirePropertyChanged("PPSHEdCess");
            }
        }

        public decimal PPEdCess
        {
            get { return ppEdCess; }
            set
            {
                ppEdCess = value;
                FirePropertyChanged("PPEdCess");
            }
        }

        public decimal PPBED
        {
            get { return ppBED; }
            set
            {
                ppBED = value;
                FirePropertyChanged("PPBED");
            }
        }

        public int AgainestMenuItemId
        {
            get { return againestMenuItemId; }
            set
            {
                againestMenuItemId = value;
                FirePropertyChanged("AgainestMenuItemId");
            }
        }

        public decimal DifferAmount
        {
            get { return differAmount; }
            set
            {
                differAmount = value;
                FirePropertyChanged("DifferAmount");
            }
        }

        /// <summary>
        /// RMQty, BOMQty and BOMPercentage are likewise stored and announced only; no branch in
        /// FirePropertyChanged reacts to them.
        /// </summary>
        public decimal RMQty
        {
            get { return rmQty; }
            set
            {
                rmQty = value;
                FirePropertyChanged("RMQty");
            }
        }
        public decimal BOMQty
        {
            get { return bOMQty; }
            set
            {
                bOMQty = value;
                FirePropertyChanged("BOMQty");
            }
        }
        public decimal BOMPercentage
        {
            get { return bOMPercentage; }
            set
            {
                bOMPercentage = value;
                FirePropertyChanged("BOMPercentage");
            }
        }
        /// <summary>
        /// Assigning null here is turned into an empty CommonMstData by the FinishedGood branch
        /// while FromPendings is 0.
        /// </summary>
        public CommonMstData FinishedGood
        {
            get { return finishedGood; }
            set
            {
                finishedGood = value;
                FirePropertyChanged("FinishedGood");
            }
        }
        public string RemovelTime
        {
            get { return removelTime; }
            set
            {
                removelTime = value;
                FirePropertyChanged("RemovelTime");
            }
        }

        /// <summary>
        /// Changing this flag raises a notification but recalculates nothing; it only decides
        /// whether later property changes run their branches.
        /// </summary>
        public int FromPendings
        {
            get { return fromPendings; }
            set
            {
                fromPendings = value;
                FirePropertyChanged("FromPendings");
            }
        }

        public long SIPendingId
        {
            get { return siPendingId; }
            set
            {
                siPendingId = value;
                FirePropertyChanged("SIPendingId");
            }
        }

        public decimal SIPendingSetOffQty
        {
            get { return siPendingSetOffQty; }
            set
            {
                siPendingSetOffQty = value;
                FirePropertyChanged("SIPendingSetOffQty");
            }
        }

        public CommonMstData Grade
        {
            get { return grade; }
            set
            {
                grade = value;
                FirePropertyChanged("Grade");
            }
        }

        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set
            {
                productsGroupMstType = value;
                FirePropertyChanged("ProductsGroupMstType");
            }
        }

        public CommonMstData OrderType
        {
            get { return orderType; }
            set
            {
                orderType = value;
                FirePropertyChanged("OrderType");
            }
        }

        public CommonMstData TransType
        {
            get { return transType; }
            set
            {
                transType = value;
                FirePropertyChanged("TransType");
            }
        }

        /// <summary>
        /// The three pending reference dates are kept as strings, not DateTime values, so no
        /// formatting is applied to them.
        /// </summary>
        public string PendingDate
        {
            get { return pendingDate; }
            set
            {
                pendingDate = value;
                FirePropertyChanged("PendingDate");
            }
        }

        public string PendingRefBillNo
        {
            get { return pendingRefBillNo; }
            set
            {
                pendingRefBillNo = value;
                FirePropertyChanged("PendingRefBillNo");
            }
        }

        public string PendingRefBillDate
        {
            get { return pendingRefBillDate; }
            set
            {
                pendingRefBillDate = value;
                FirePropertyChanged("PendingRefBillDate");
            }
        }

        public long AgainestTransId
        {
            get { return againestTransId; }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }

        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
            }
        }

        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }

        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }

        /// <summary>
        /// Computed on every read; no change event is raised under this name, only under LRDate.
        /// </summary>
        public string LRDateAsString
        {
            get { return LRDate.ToString("yyyy-MM-dd"); }
        }

        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Read-only text form of Date, computed on each read and not announced separately.
        /// </summary>
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }

        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanged("DueDate");
            }
        }

        public string DueDateAsyyyyMMdd { get { return dueDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Plain auto-property with no change notification.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Unlike the other reference properties, this setter does not call FirePropertyChanged, so
        /// replacing the party raises no event and runs no recalculation.
        /// </summary>
        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
            }
        }

        /// <summary>
        /// Written by SetIncRate: a tax-stripped per-unit rate when inclusive sales are enabled,
        /// otherwise a copy of Rate.
        /// </summary>
        public decimal InclRate
        {
            get { return inclRate; }
            set
            {
                inclRate = value;
                FirePropertyChanged("InclRate");
            }
        }

        /// <summary>
        /// MRPAmount minus Gross, recomputed by the Qty, Rate and MRP branches.
        /// </summary>
        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }

        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }

        /// <summary>
        /// Sum of Disc and AddlDisc; setting it starts the main chain to GrossMinusDisc, AssVal,
        /// the duties, taxes and Net.
        /// </summary>
        public decimal TotalDisc
        {
            get { return totalDisc; }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }

        /// <summary>
        /// Gross converted by the header exchange rate, refreshed whenever TotalDisc or TotalTaxes
        /// changes.
        /// </summary>
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        public decimal DiscInCC
        {
            get { return discInCC; }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }

        public decimal VATInCC
        {
            get { return vatInCC; }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }

        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }

        public decimal AssValInCC
        {
            get { return assValInCC; }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }
        /// <summary>
        /// Setting a product runs the Product branch even while FromPendings is non-zero: master
        /// lookups, unit choice, rate fetch and tax rates.
        /// </summary>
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
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        public CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Stock balance for the header's branch, location and storage bin, filled when the product
        /// changes.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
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
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }

        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }

        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategory");
            }
        }

        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }

        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanged("ProductSubType");
            }
        }

        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
            }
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

        /// <summary>
        /// Setting the unit re-derives CF and re-fetches MRP, Rate and DiscRate, because price
        /// records are matched on unit.
        /// </summary>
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
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }

        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }

        /// <summary>
        /// Conversion factor from the line unit to the product's base unit: 1 for the base unit
        /// itself, the alternative unit's factor, or 0 when the unit is found in neither.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }

        public int AgainstRNo
        {
            get { return againestRNo; }
            set
            {
                againestRNo = value;
                FirePropertyChanged("AgainstRNo");
            }
        }

        public decimal InvQty
        {
            get { return invQty; }
            set
            {
                invQty = value;
                FirePropertyChanged("InvQty");
            }
        }

        public decimal ReturnQty
        {
            get { return returnQty; }
            set
            {
                returnQty = value;
                FirePropertyChanged("ReturnQty");
            }
        }

        /// <summary>
        /// Quantity in the line unit; changing it recomputes QtyInBase, EDM, Gross, both discounts,
        /// InclRate and the MRP differences.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        /// <summary>
        /// Qty multiplied by CF; used instead of Qty for Gross and EDM when rates are calculated on
        /// base quantity.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        /// <summary>
        /// Shares the Qty branch, so a new rate recomputes Gross and everything downstream of it.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        /// <summary>
        /// No branch reacts to Gross itself; the branches that change it recompute Disc and
        /// AddlDisc explicitly after assigning it.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        public decimal EDMRate
        {
            get { return edmRate; }
            set
            {
                edmRate = value;
                FirePropertyChanged("EDMRate");
            }
        }

        public decimal EDM
        {
            get { return edm; }
            set
            {
                edm = value;
                FirePropertyChanged("EDM");
            }
        }

        /// <summary>
        /// Value on which BED is charged: GrossMinusDisc plus EDM plus customs duty.
        /// </summary>
        public decimal AVForED
        {
            get { return avForED; }
            set
            {
                avForED = value;
                FirePropertyChanged("AVForED");
            }
        }

        /// <summary>
        /// Value on which VAT and CST are charged when no customs duty applies: GrossMinusDisc plus
        /// TotalExcise; setting it recomputes both taxes.
        /// </summary>
        public decimal AVForVAT
        {
            get { return avForVAT; }
            set
            {
                avForVAT = value;
                FirePropertyChanged("AVForVAT");
            }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        /// <summary>
        /// Gross minus TotalDisc; setting it refreshes AVForED and AVForVAT, which in turn
        /// recomputes VAT and CST.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        /// <summary>
        /// Every assignment, even of an unchanged value, recomputes all five duty amounts and calls
        /// the view model's UpdateFooterData.
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        public decimal CustomsDutyRate
        {
            get { return customsDutyRate; }
            set
            {
                customsDutyRate = value;
                FirePropertyChanged("CustomsDutyRate");
            }
        }

        public decimal CustomsDuty
        {
            get { return customsDuty; }
            set
            {
                customsDuty = value;
                FirePropertyChanged("CustomsDuty");
            }
        }

        /// <summary>
        /// BEDRate, EdCessRate, SHEdCessRate, VATRate and CSTRate each trigger an AssVal
        /// recomputation, because the inclusive assessable value divides by them.
        /// </summary>
        public decimal BEDRate
        {
            get { return bEDRate; }
            set
            {
                bEDRate = value;
                FirePropertyChanged("BEDRate");
            }
        }

        public decimal BED
        {
            get { return bED; }
            set
            {
                bED = value;
                FirePropertyChanged("BED");
            }
        }

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        public decimal AddlDutyRate
        {
            get { return addlDutyRate; }
            set
            {
                addlDutyRate = value;
                FirePropertyChanged("AddlDutyRate");
            }
        }

        public decimal AddlDuty
        {
            get { return addlDuty; }
            set
            {
                addlDuty = value;
                FirePropertyChanged("AddlDuty");
            }
        }

        /// <summary>
        /// Sum of customs duty, BED, EdCess, SHEdCess and AddlDuty; setting it refreshes AVForVAT
        /// and TotalTaxes.
        /// </summary>
        public decimal TotalExcise
        {
            get { return totalExcise; }
            set
            {
                totalExcise = value;
                FirePropertyChanged("TotalExcise");
            }
        }

        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        /// <summary>
        /// TotalExcise plus VAT plus CST; setting it recomputes Net and the exchange-rate columns.
        /// </summary>
        public decimal TotalTaxes
        {
            get { return totalTaxes; }
            set
            {
                totalTaxes = value;
                FirePropertyChanged("TotalTaxes");
            }
        }

        /// <summary>
        /// Final line amount, GrossMinusDisc plus TotalTaxes.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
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
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        /// <summary>
        /// The view model is stored before any property can be set through a setter, since every
        /// recalculation branch reads it.
        /// </summary>
        public ProductionSalesBodyData(ProductionSalesViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Raises PropertyChanged for the given name, then runs the recalculation tied to that
        /// name. Dependent values are assigned through their setters, which call back into this
        /// method, so the work is recursive: a Qty change runs the Qty branch, whose assignment to
        /// Disc runs the Disc branch, and so on before control returns. Setters do not compare old
        /// and new values, so every assignment re-runs its branch. A null or empty name raises
        /// nothing and computes nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before dependents are recalculated, so a handler sees
                    // the new value alongside stale derived amounts; each derived amount then
                    // raises its own notification as it is set.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // This local shadows the assVal field; branches compute into it and copy it
                    // through the AssVal setter, while SetCCColumnsValues reads the field.
                    decimal assVal = 0;
                    if (propertyName.Equals("Product"))
                    {
                        // Assigning an empty product here re-enters this method with the name
                        // Product, so the lookups below also run for that empty product before the
                        // outer call continues.
                        if (Product == null) Product = new CommonMstData();
                        if (Product != null)
                        {
                            // Both lookups are keyed by Product.Id, and the code below reads
                            // SalesUnit, BaseUnit and EDMRate from the results without null
                            // checks.
                            var preferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);

                            var baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            // The contra account is chosen before tax rates are fetched; with
                            // FromPendings at 0 the ContraAccount assignment itself calls
                            // SetTaxRates, and SetProductTaxes copies contraAccount.Id into the
                            // tax account ids.
                            if (LoginUserOptions.EnableProductWiseSalesAccounts)
                            {
                                SetSalesAccountWhenProductChanged(preferencesData);
                            }

                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);

                            Description = product.Description;

                            // With FromPendings at 0 this assignment recomputes EDM and AssVal
                            // using the current quantity.
                            EDMRate = baseUnitData.EDMRate;

                            // Balance is read for the storage bin chosen on the header, not for
                            // this line's StorageBin.
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);

                            SetProductAttributes();

                            // When enabled, the product name overwrites any line text already
                            // entered.
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = product.Name;
                            }

                            // A sales unit set in the product preferences wins; otherwise the
                            // product's base unit is used.
                            if (preferencesData.SalesUnit.Id > 0)
                            {
                                Unit = preferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = baseUnitData.BaseUnit;
                            }

                            // With FromPendings non-zero the Unit branch below is skipped, so this
                            // call is what fetches MRP, Rate and DiscRate in that case; with
                            // FromPendings at 0 the Unit assignment has already fetched them once.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();

                            // Tax rates are set last, after Rate is known, so the AssVal
                            // recomputations triggered by the rate setters work on the new gross
                            // amount.
                            SetTaxRates();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            MRP = 0;
                            Rate = 0;
                            DiscRate = 0;
                            Disc = 0;
                            VATRate = 0;
                        }
                    }

                    // Everything below is suspended while FromPendings is non-zero, leaving
                    // amounts exactly as assigned.
                    if (FromPendings == 0)
                    {

                        // Null guards like this one replace a null reference with an empty
                        // CommonMstData; the reassignment re-enters this method with a non-null
                        // value, so the guard runs once.
                        if (propertyName.Equals("Color"))
                        {
                            if (Color == null) Color = new CommonMstData();
                        }

                        // The Color test above stands alone; this test begins the else-if chain,
                        // so at most one branch from here to the end runs per call.
                        if (propertyName.Equals("FinishedGood"))
                        {
                            if (FinishedGood == null) FinishedGood = new CommonMstData();
                        }

                        else if (propertyName.Equals("Size"))
                        {
                            if (Size == null) Size = new CommonMstData();
                        }

                        else if (propertyName.Equals("ContraAccount"))
                        {
                            if (ContraAccount == null) ContraAccount = new CommonMstData();
                            if (ContraAccount != null)
                            {
                                // Re-running SetTaxRates lets SetProductTaxes copy the new
                                // contraAccount.Id into the account ids of every non-zero tax.
                                SetTaxRates();
                            }
                        }

                        else if (propertyName.Equals("Unit"))
                        {
                            if (Unit == null) Unit = new CommonMstData();

                            // The current product's base unit is compared with the chosen unit;
                            // Product must be set before Unit for the right factor to be found.
                            var baseUnit = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            // Example: base unit kg with an alternative unit bag of factor 50.
                            // Choosing kg sets CF to 1; choosing bag sets CF to 0 and then 50, and
                            // each assignment recomputes QtyInBase.
                            if (baseUnit.BaseUnit.Id == Unit.Id)
                            {
                                CF = 1;
                            }
                            else
                            {
                                // If no alternative unit matches, CF stays 0 and QtyInBase is
                                // recalculated as 0.
                                var alternateUnits = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                                CF = 0;

                                foreach (var item in alternateUnits)
                                {
                                    if (item.AlternativeUnit.Id == Unit.Id)
                                    {
                                        // The first alternative unit with a matching id supplies
                                        // the factor; later entries are not examined.
                                        CF = item.ConversionFactor;
                                        break;
                                    }
                                }
                            }

                            // Rate records are matched on unit, so a new unit needs a fresh MRP,
                            // Rate and DiscRate.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }
                        else if (propertyName.Equals("CF"))
                        {
                            // Example: Qty 2 with CF 50 gives QtyInBase 100.
                            QtyInBase = qty * cf;
                        }

                        else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                        {
                            // QtyInBase is refreshed first because CalculateEDM and GetGross may
                            // read it instead of Qty.
                            QtyInBase = qty * cf;

                            CalculateEDM();

                            Gross = GetGross();

                            // Disc is recomputed here because the Gross setter has no branch of
                            // its own. Example: Qty 10, Rate 25 and CF 1 give Gross 250; DiscRate
                            // 4 gives Disc 10.
                            Disc = gross * discRate / 100;

                            // The Disc assignment above already ran TotalDisc with the old
                            // AddlDisc; this second assignment reruns the chain with both
                            // discounts current. Example: AddlDiscRate 2 on Gross 250 gives 5, so
                            // TotalDisc becomes 15 and GrossMinusDisc 235.
                            CalculateAddlDisc();

                            // Runs after Gross is final, because InclRate is derived from Gross
                            // and Qty.
                            SetIncRate();

                            MRPMinusRate = mrp - rate;

                            MRPAmount = qty * mrp;

                            // Example: Qty 10, MRP 30, Rate 25 and Gross 250 give MRPMinusRate 5,
                            // MRPAmount 300 and MRPAmountMinusGross 50.
                            MRPAmountMinusGross = MRPAmount - Gross;

                            // Called after every quantity or rate change so the view model's
                            // GetConsumedQtyOfRamaterials sees the updated line.
                            _viewModel.GetConsumedQtyOfRamaterials();
                        }

                        else if (propertyName.Equals("MRP"))
                        {
                            MRPMinusRate = mrp - rate;

                            MRPAmount = qty * mrp;

                            MRPAmountMinusGross = MRPAmount - Gross;
                        }

                        else if (propertyName.Equals("DiscRate"))
                        {
                            // A zero rate clears Disc and DiscInCC instead of computing them; the
                            // Disc assignment carries the change on to TotalDisc.
                            if (DiscRate != 0)
                            {
                                Disc = gross * discRate / 100;

                                // DiscInCC is set here directly, ahead of the full
                                // SetCCColumnsValues refresh that follows from TotalDisc.
                                DiscInCC = disc * _viewModel._headerData.ExchangeRate;
                            }
                            else
                            {
                                Disc = 0;

                                DiscInCC = 0;
                            }
                        }

                        else if (propertyName.Equals("Disc"))
                        {
                            // Uses the stored AddlDisc, so whichever discount changes, TotalDisc
                            // reflects both current values.
                            TotalDisc = disc + addlDisc;
                        }

                        else if (propertyName.Equals("AddlDiscRate"))
                        {
                            CalculateAddlDisc();
                        }

                        else if (propertyName.Equals("AddlDisc"))
                        {
                            TotalDisc = disc + addlDisc;
                        }

                        else if (propertyName.Equals("TotalDisc"))
                        {
                            // Setting GrossMinusDisc refreshes AVForED and AVForVAT, which
                            // recompute VAT, CST, TotalTaxes and Net before AssVal is touched.
                            GrossMinusDisc = gross - totalDisc;

                            // AssVal is assigned after GrossMinusDisc so the duty calculation in
                            // the AssVal branch reads the new GrossMinusDisc and AVForED.
                            assVal = GetAssessableValue();

                            AssVal = assVal;

                            // Runs after AssVal so AssValInCC uses the freshly written field.
                            SetCCColumnsValues();
                        }

                        else if (propertyName.Equals("EDMRate"))
                        {
                            // A new EDM rate changes EDM, and the AssVal assignment recomputes the
                            // duties that depend on AVForED.
                            CalculateEDM();

                            assVal = GetAssessableValue();

                            AssVal = assVal;
                        }

                        else if (propertyName.Equals("EDM"))
                        {
                            // EDM is part of the value on which BED is charged; AVForVAT is
                            // refreshed as well so VAT and CST follow.
                            AVForED = grossMinusDisc + edm + customsDuty;

                            AVForVAT = grossMinusDisc + totalExcise;

                            // Tells the view model to refresh its EDM totals after every EDM
                            // change.
                            _viewModel.UpdateEDMFooterData();
                        }

                        else if (propertyName.Equals("GrossMinusDisc"))
                        {
                            AVForED = grossMinusDisc + edm + customsDuty;

                            AVForVAT = grossMinusDisc + totalExcise;
                        }
                        else if (propertyName.Equals("BEDRate"))
                        {
                            // Example of the inclusive case: with BEDRate 10, EdCessRate 2,
                            // SHEdCessRate 1 and VATRate 5, a GrossMinusDisc of 1153 gives an
                            // assessable value of 1153 × 100 / 115.3 = 1000.
                            assVal = GetAssessableValue();

                            AssVal = assVal;
                        }

                        else if (propertyName.Equals("VATRate"))
                        {
                            assVal = GetAssessableValue();

                            AssVal = assVal;
                        }

                        else if (propertyName.Equals("CSTRate"))
                        {
                            assVal = GetAssessableValue();

                            AssVal = assVal;
                        }

                        else if (propertyName.Equals("EdCessRate"))
                        {
                            assVal = GetAssessableValue();

                            AssVal = assVal;
                        }

                        else if (propertyName.Equals("SHEdCessRate"))
                        {
                            assVal = GetAssessableValue();

                            AssVal = assVal;
                        }

                        else if (propertyName.Equals("AssVal"))
                        {
                            assVal = GetAssessableValue();

                            // Duties are set in dependency order: customs first, whose branch
                            // updates AVForED before BED is charged on it, then both cesses on
                            // customs plus BED, then AddlDuty on everything before it.
                            CustomsDuty = grossMinusDisc * customsDutyRate / 100;

                            // Example: GrossMinusDisc 1000, EDM 0 and no customs duty give AVForED
                            // 1000; BEDRate 10 makes BED 100, EdCessRate 2 makes EdCess 2,
                            // SHEdCessRate 1 makes SHEdCess 1, and TotalExcise becomes 103.
                            BED = avForED * bEDRate / 100;

                            EdCess = (customsDuty + bED) * edCessRate / 100;

                            SHEdCess = (customsDuty + bED) * shEdCessRate / 100;

                            // AddlDuty is charged on GrossMinusDisc plus all four earlier duties,
                            // so it must come after them.
                            AddlDuty = (grossMinusDisc + customsDuty + bED + edCess + shEdCess) * addlDutyRate / 100;

                            AVForVAT = grossMinusDisc + totalExcise;

                            // Same sum as TotalExcise plus VAT plus CST, written directly so Net
                            // and the footer are refreshed even if no individual duty changed.
                            TotalTaxes = customsDuty + bED + edCess + shEdCess + addlDuty + vat + cst;

                            // Footer totals are refreshed after every AssVal assignment, including
                            // those made only because a tax rate changed.
                            _viewModel.UpdateFooterData();
                        }

                        else if (propertyName == "CustomsDuty" || propertyName == "BED" || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess") || propertyName.Equals("AddlDuty"))
                        {
                            AVForED = grossMinusDisc + edm + customsDuty;

                            AVForVAT = grossMinusDisc + totalExcise;

                            // AVForVAT above still used the old TotalExcise; the TotalExcise
                            // assignment reruns AVForVAT with the new total, so VAT and CST end on
                            // the right base.
                            TotalExcise = customsDuty + bED + edCess + shEdCess + addlDuty;

                            // The footer is refreshed per duty only when the header's ManualTaxes
                            // value is non-zero; otherwise the AssVal branch refreshes it.
                            if (_viewModel._headerData.ManualTaxes!=0)
                                _viewModel.UpdateFooterData();
                        }

                        else if (propertyName == "TotalExcise")
                        {
                            AVForVAT = grossMinusDisc + totalExcise;

                            // Example: TotalExcise 103, VAT 55.15 and CST 0 give TotalTaxes
                            // 158.15.
                            TotalTaxes = totalExcise + vat + cst;
                        }

                        else if (propertyName.Equals("LWAC"))
                        {
                            // No setter in this class raises this name; it runs only when a caller
                            // passes it to the public FirePropertyChanged.
                            AVForVAT = grossMinusDisc + totalExcise;
                        }                       

                        else if (propertyName.Equals("AVForVAT"))
                        {
                            // When customs duty applies, VAT and CST are charged on gross less
                            // total discount, leaving out excise. Example: Gross 1000, TotalDisc
                            // 0, VATRate 5 gives VAT 50 here, while without customs and with
                            // TotalExcise 103 it gives 1103 × 5% = 55.15.
                            if (CustomsDutyRate > 0)
                            {
                                VAT = (gross - totalDisc) * vatRate / 100;

                                CST = (gross - totalDisc) * cstRate / 100;
                            }
                            else
                            {
                                VAT = avForVAT * vatRate / 100;

                                CST = avForVAT * cstRate / 100;
                            }

                        }                       

                        else if (propertyName == "VAT" || propertyName == "CST")
                        {
                            // Recomputed from the stored TotalExcise, so a VAT or CST change alone
                            // updates the total and Net.
                            TotalTaxes = totalExcise + vat + cst;
                            if (_viewModel._headerData.ManualTaxes != 0)
                                _viewModel.UpdateFooterData();
                        }

                        else if (propertyName == "TotalTaxes")
                        {
                            // Example: GrossMinusDisc 1000 and TotalTaxes 158.15 give Net 1158.15.
                            Net = grossMinusDisc + totalTaxes;

                            SetCCColumnsValues();
                        }

                        else if (propertyName.Equals("Executive"))
                        {
                            // The remaining branches only replace null references with empty
                            // instances so later code can read their properties.
                            if (Executive == null) Executive = new CommonMstData();
                        }

                        else if (propertyName == "Reason")
                        {
                            if (Reason == null) Reason = new CommonMstData();
                        }

                        else if (propertyName == "Agent")
                        {
                            if (Agent == null) Agent = new CommonMstData();
                        }

                        else if (propertyName == "Transporter")
                        {
                            if (Transporter == null) Transporter = new CommonMstData();
                        }

                        else if (propertyName == "VoucherType")
                        {
                            if (VoucherType == null) VoucherType = new CommonMstData();
                        }

                        else if (propertyName.Equals("Grade"))
                        {
                            if (Grade == null) Grade = new CommonMstData();
                        }

                        else if (propertyName.Equals("ProductsGroupMstType"))
                        {
                            if (ProductsGroupMstType == null) ProductsGroupMstType = new MstType();
                        }

                        else if (propertyName == "OrderType")
                        {
                            if (OrderType == null) OrderType = new CommonMstData();
                        }

                        else if (propertyName == "TransType")
                        {
                            if (TransType == null) TransType = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums Qty over the view model's body rows whose product id is positive, so rows without a
        /// product are ignored.
        /// </summary>
        private decimal GetTotalQtyOfDataSource()
        {
            decimal tQty = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Qty);

            return tQty;
        }

        /// <summary>
        /// Same filter as the quantity total, summing Gross instead.
        /// </summary>
        private decimal GetTotalGrossOfDataSource()
        {
            decimal tGross = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Gross);

            return tGross;
        }

        /// <summary>
        /// Additional discount as a percentage of Gross; a zero rate forces the amount to 0.
        /// Example: Gross 250 at 2 gives 5.
        /// </summary>
        private void CalculateAddlDisc()
        {
            if (AddlDiscRate != 0)
            {
                AddlDisc = gross * addlDiscRate / 100;
            }
            else
            {
                AddlDisc = 0;
            }
        }

        /// <summary>
        /// EDM is a per-unit amount on either the base quantity or the entered quantity. Example:
        /// Qty 2 bags, CF 50, EDMRate 0.5 gives 50 on base quantity and 1 otherwise.
        /// </summary>
        private void CalculateEDM()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                EDM = qtyInBase * edmRate;
            }
            else
                EDM = qty * edmRate;
        }

        /// <summary>
        /// Converts gross, discount, gross-minus-discount and assessable value with the header
        /// exchange rate. Example: Gross 250 at rate 80 gives GrossInCC 20000.
        /// </summary>
        private void SetCCColumnsValues()
        {
            GrossInCC = gross * _viewModel._headerData.ExchangeRate;

            DiscInCC = disc * _viewModel._headerData.ExchangeRate;

            GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;

            AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
        }

        /// <summary>
        /// Under inclusive sales, strips BED, both cesses on BED, VAT and CST out of Gross and
        /// divides by quantity. When Qty is 0 or less the previous InclRate is kept, which also
        /// avoids dividing by zero; when inclusive sales are off InclRate simply mirrors Rate.
        /// </summary>
        public void SetIncRate()
        {
            if (LoginUserOptions.InclusiveInSales)
            {
                if (qty > 0)
                {
                    // Example: Gross 1153 with BEDRate 10, EdCessRate 2, SHEdCessRate 1 and
                    // VATRate 5 has denominator 100 + 10 + 0.3 + 5 = 115.3, giving 1000, and Qty
                    // 10 gives InclRate 100.
                    InclRate = (gross * 100) / (100 + bEDRate + bEDRate * (edCessRate + shEdCessRate) / 100 + vatRate + cstRate) / qty;
                }
            }
            else
                InclRate = Rate;
        }

        /// <summary>
        /// Returns the stock balance of a product in one branch, location and storage bin. Any id
        /// of 0 or less, no balance records, or no record matching all three ids yields 0.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                var balanceDataSourceCopy = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);

                if (balanceDataSourceCopy != null && balanceDataSourceCopy.Count > 0)
                {
                    // If several records match, the first in the helper's list is used.
                    var balanceData = balanceDataSourceCopy.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();

                    if (balanceData != null && balanceData.Count > 0)
                    {
                        return balanceData[0].Balance;
                    }
                }
                else
                    return decimal.Zero;
            }

            return 0;
        }

        /// <summary>
        /// Fills the seven tax rates for the current product from the header's tax class and date.
        /// Without a tax class all rates become 0; otherwise the product's own tax records are
        /// tried, then, if there are none and group-wise taxes are enabled, the records of
        /// Product.ParentId, and if those are missing too all rates become 0. Each rate goes
        /// through its setter, so BED, cess, VAT and CST rates re-run the assessable value and duty
        /// chain.
        /// </summary>
        public void SetTaxRates()
        {
            var headerDate = _viewModel._headerData.Date;

            var taxClass = _viewModel._headerData.TaxClass;

            if (taxClass.Id > 0)
            {
                var taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);

                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, taxesDataSource);
                }
                else
                {
                    // The group fallback only applies when the product has no tax records at all,
                    // not when records exist but none match the date or class.
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.ParentId);

                        if (taxesDataSource != null && taxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, taxesDataSource);
                        }
                        else
                        {
                            CustomsDutyRate = 0;

                            BEDRate = 0;

                            EdCessRate = 0;

                            SHEdCessRate = 0;

                            AddlDutyRate = 0;

                            VATRate = 0;

                            CSTRate = 0;
                        }
                    }
                    else
                    {
                        CustomsDutyRate = 0;

                        BEDRate = 0;

                        EdCessRate = 0;

                        SHEdCessRate = 0;

                        AddlDutyRate = 0;

                        VATRate = 0;

                        CSTRate = 0;
                    }
                }
            }
            else
            {
                CustomsDutyRate = 0;

                BEDRate = 0;

                EdCessRate = 0;

                SHEdCessRate = 0;

                AddlDutyRate = 0;

                VATRate = 0;

                CSTRate = 0;
            }
        }

        /// <summary>
        /// Picks the newest tax record for the tax class effective on or before the header date,
        /// looks up its rate set in the session list and copies the seven rates and their account
        /// ids. If no record matches, or the session holds no rate sets, or the referenced set is
        /// missing, all rates become 0 and the account ids are left unchanged.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Example: records effective from the 1st of three successive months with the header
            // dated in the second month leave two candidates, and the later one comes first.
            // OrderByDescending is a stable sort, so records with the same date keep their source
            // order.
            var taxClassBasedTaxesData = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));

            var taxList = taxClassBasedTaxesData.ToList();

            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Only the first rate set whose base id equals the chosen record's TaxRates id is
                // used.
                var taxRatesList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();

                if (taxRatesList.Count > 0)
                {
                    var taxRatesObject = taxRatesList[0];

                    CustomsDutyRate = taxRatesObject.CustomsDutyRate;

                    BEDRate = taxRatesObject.BEDRate;

                    EdCessRate = taxRatesObject.EdCessRate;

                    SHEdCessRate = taxRatesObject.SHEdCessRate;

                    AddlDutyRate = taxRatesObject.AddlDutyRate;

                    VATRate = taxRatesObject.VATRate;

                    CSTRate = taxRatesObject.CSTRate;

                    // A rate set that does not post to the sales account supplies its own sales
                    // posting accounts for every tax, including taxes whose rate is 0.
                    if (taxRatesObject.DoesNotPostToSalesAccount)
                    {
                        CustomsDutyAccountId = taxRatesObject.CustomsDutyAccountIdForSales;

                        BEDAccountId = taxRatesObject.BEDAccountIdForSales;

                        EdCessAccountId = taxRatesObject.EdCessAccountIdForSales;

                        SHEdCessAccountId = taxRatesObject.SHEdCessAccountIdForSales;

                        AddlDutyAccountId = taxRatesObject.AddlDutyAccountIdForSales;

                        VATAccountId = taxRatesObject.VATAccountIdForSales;

                        CSTAccountId = taxRatesObject.CSTAccountIdForSales;
                    }
                    else
                    {
                        // Otherwise each tax with a positive rate posts to the line's contra
                        // account; taxes at 0 keep whatever account id they already had.
                        if (CustomsDutyRate > 0) CustomsDutyAccountId = contraAccount.Id;

                        if (BEDRate > 0) BEDAccountId = contraAccount.Id;

                        if (EdCessRate > 0) EdCessAccountId = contraAccount.Id;

                        if (SHEdCessRate > 0) SHEdCessAccountId = contraAccount.Id;

                        if (AddlDutyRate > 0) AddlDutyAccountId = contraAccount.Id;

                        if (VATRate > 0) VATAccountId = contraAccount.Id;

                        if (CSTRate > 0) CSTAccountId = contraAccount.Id;
                    }
                }
                else
                {
                    CustomsDutyRate = 0;

                    BEDRate = 0;

                    EdCessRate = 0;

                    SHEdCessRate = 0;

                    AddlDutyRate = 0;

                    VATRate = 0;

                    CSTRate = 0;
                }
            }
            else
            {
                CustomsDutyRate = 0;

                BEDRate = 0;

                EdCessRate = 0;

                SHEdCessRate = 0;

                AddlDutyRate = 0;

                VATRate = 0;

                CSTRate = 0;
            }
        }

        /// <summary>
        /// Chooses the line's contra account from the product preference's sales account, falling
        /// back to the header's contra account, and to an empty account when neither has a positive
        /// id. Each assignment fires the ContraAccount branch, which re-runs SetTaxRates while
        /// FromPendings is 0.
        /// </summary>
        public void SetSalesAccountWhenProductChanged(ItemPreferencesData preferencesData)
        {
            // Matching is by id against the view model's ContraAccountList, so a preferred account
            // absent from that list leads to the header fallback.
            var matchingSalesAccounts = _viewModel.ContraAccountList.Where(x => x.Id.Equals(preferencesData.SalesAccount.BaseData.Id)).ToList();

            if (matchingSalesAccounts != null && matchingSalesAccounts.Count > 0)
            {
                foreach (var acc in matchingSalesAccounts)
                {
                    if (acc.Id > 0)
                    {
                        // Every match has the same id, so the first match is assigned on each pass
                        // of the loop.
                        ContraAccount = matchingSalesAccounts[0];
                    }
                    else
                    {
                        if (_viewModel._headerData.ContraAccount.Id > 0)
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
        /// Fetches MRP, Rate and DiscRate for the current product and unit from the header's price
        /// list, using the newest rate record effective on or before the header date. Without a
        /// price list, without rate records, or with no matching record, MRP and Rate become 0.
        /// DiscRate comes from the footer bill discount rate when row-wise bill discounts are
        /// enabled, otherwise from the record or 0.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            var headerDate = _viewModel._headerData.Date;

            var headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (headerPriceListId > 0)
            {
                List<ItemRatesData> ratesDataSource = new List<ItemRatesData>();

                // With this option set the list stays empty, so the line always falls to the
                // zero-rate path.
                if (!LoginUserOptions.DoNotFetchRatesFromProductMst)
                    ratesDataSource = _mph.GetMstRatesDataByGivenId(Product.Id);

                if (ratesDataSource.Count > 0)
                {
                    // The filter uses the unit field, so the unit must already be assigned; the
                    // Product branch sets Unit before calling this method.
                    var ratesData = ratesDataSource.OrderByDescending(rd => rd.EffectiveFrom)
                        .Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                        .Where(rd => rd.Unit.Id.Equals(unit.Id));

                    var matchingRatesList = ratesData.ToList();

                    if (matchingRatesList.Count > 0)
                    {
                        // MRP, Rate and DiscRate are assigned in that order: the Rate assignment
                        // computes Disc with the old discount rate, and the DiscRate assignment
                        // then recomputes Disc with the new one.
                        MRP = matchingRatesList[0].MRP;

                        Rate = matchingRatesList[0].Rate;

                        if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            DiscRate = _viewModel._footerData.BillDiscRate;
                        }
                        else
                        {
                            DiscRate = matchingRatesList[0].DiscRate;
                        }
                    }
                    else
                    {
                        MRP = 0;

                        Rate = 0;

                        if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            DiscRate = _viewModel._footerData.BillDiscRate;
                        }
                        else
                        {
                            DiscRate = 0;
                        }
                    }
                }
                else
                {
                    MRP = 0;

                    Rate = 0;

                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        DiscRate = 0;
                    }
                }
            }
            else
            {
                MRP = 0;

                Rate = 0;

                if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                {
                    DiscRate = _viewModel._footerData.BillDiscRate;
                }
                else
                {
                    DiscRate = 0;
                }
            }
        }

        /// <summary>
        /// Gross is Rate times base quantity or times entered quantity. Example: Qty 2 bags, CF 50,
        /// Rate 3 gives 300 on base quantity and 6 otherwise.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return qtyInBase * rate;
            }

            return qty * rate;
        }

        /// <summary>
        /// Assessable value is gross less total discount, with taxes stripped out when the header's
        /// Inclusive flag is set. This flag is the header's, while SetIncRate uses the
        /// InclusiveInSales login option.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                // Example: Gross 1120, TotalDisc 0, VATRate 12 and other rates 0 give 1120 × 100 /
                // 112 = 1000.
                return ((gross - totalDisc) * 100) / (100 + bEDRate + bEDRate * (edCessRate + shEdCessRate) / 100 + vatRate + cstRate);
            }
            else
                return gross - totalDisc;
        }

        /// <summary>
        /// Copies the product's group name and its brand, category, sub-category, type, sub-type,
        /// style and variant names into the display strings; the attribute lookup result and its
        /// parts are read without null checks.
        /// </summary>
        private void SetProductAttributes()
        {
            var itemAttributeData = _mph.GetMstAttributesDataByGivenId(Product.Id);

            // The group name comes from the product object itself; the other attributes come from
            // the attribute lookup.
            ProductGroup = product.Group.Name;

            ProductBrand = itemAttributeData.Brand.Name;

            ProductCategory = itemAttributeData.Category.Name;

            ProductSubCategory = itemAttributeData.SubCategory.Name;

            ProductType = itemAttributeData.Type.Name;

            ProductSubType = itemAttributeData.SubType.Name;

            ProductStyle = itemAttributeData.Style.Name;

            ProductVariant = itemAttributeData.Variant.Name;
        }
    }
}
