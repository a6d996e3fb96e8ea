/*
 * Holds one line of a jewellery opening stock entry and keeps its weights, amounts and taxes in
 * step as fields change. Most setters call FirePropertyChanged, which raises the change and then
 * acts on the property name: it swaps a null master value for an empty one, loads item data, or
 * recomputes dependent fields. Those assignments re-enter the same method, so a single edit runs a
 * chain. Weight and amount chains rebuild TotalAmount, some reload rates through SetTaxRates and
 * SetProductTaxes, and all end by storing CalcAssVal; its branch derives each tax, Net and the
 * currency amounts from GetAssessableValue. Recalculation reads the header's tax class, date,
 * Inclusive flag and exchange rate from the view model, and asks it to refresh the footer. The
 * balance and contra-account methods stand apart from this chain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor;
using TalleTor.LandevelEnums;
using RalbeFen.Jewellery;

namespace PrivoLia
{
    /// <summary>
    /// One line of a jewellery opening stock entry. Setting a property recalculates the dependent
    /// weights, amounts and taxes through FirePropertyChanged.
    /// </summary>
    public class JewelleryOpeningStockBodyData : INotifyPropertyChanged
    {
        #region Class Variables
        /// <summary>
        /// Gives recalculation its header data: tax class, date, Inclusive flag and ExchangeRate.
        /// It also supplies the footer refresh, the contra-account list and the batch barcode
        /// check. It is assigned once, by the constructor, and read by GetAssessableValue,
        /// GetAssessableValueForVAT, SetTaxRates and the CalcAssVal branch.
        /// </summary>
        public JewelleryOpeningStockViewModel _viewModel;
        /// <summary>
        /// Master lookups keyed by item id: base unit, preferences, photo, attributes, taxes,
        /// alternative units and stock balances. Results are kept in locals only, so each branch
        /// that needs item data looks it up again.
        /// </summary>
        private MasterPropertiesHelper _mph;
        #endregion

        #region Public Events
        /// <summary>
        /// Starts with an empty handler, so the recalculation in FirePropertyChanged runs even when
        /// no view is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion

        #region Private Members
        /// <summary>
        /// Master fields start as empty instances rather than null. Those with a null check in
        /// FirePropertyChanged get an empty instance back when null is assigned, so the branches
        /// can read their Id directly.
        /// </summary>
        private CommonMstData productAlias = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private string imagePath = string.Empty;
        private string code = string.Empty;
        private decimal balance = 0;
        private string description = string.Empty;
        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private CommonMstData unit = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string lineInfo = string.Empty;
        private string partNo2 = string.Empty;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private decimal vatInCC = 0;
        private decimal cstInCC = 0;
        private decimal netInCC = 0;
        /// <summary>
        /// The CalcAssVal branch never reads this line-level rate. It converts amounts with the
        /// header's ExchangeRate instead.
        /// </summary>
        private decimal exchangeRate = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private decimal stRate = 0;
        /// <summary>
        /// Read directly by the CF and Qty branches and passed to the GST helper. At those points
        /// it already holds the value whose change is being raised.
        /// </summary>
        private decimal qty = 0;
        private decimal st = 0;
        private decimal qtyInBase = 0;
        private string pendingVNo = string.Empty;
        private string pendingDate = string.Empty;
        private string pendingRefBillNo = string.Empty;
        private string pendingRefBillDate = string.Empty;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;
        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private decimal unitWeight = 0;
        private decimal totalWeight = 0;
        /// <summary>
        /// Starts at the moment the line is created. Tax entries are chosen by the header date, not
        /// by this one.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        private CommonMstData voucherType = new CommonMstData();
        private decimal cf = 0;
        private DateTime deliveryDate = DateTime.Now;
        private string hSN = string.Empty;
        private decimal rawWeight = 0;
        private decimal grossWeight = 0;
        private decimal gold = 0;
        private decimal goldAmount = 0;
        private decimal wastagePercentage = 0;
        private decimal wastageGrams = 0;
        private decimal wastageAmount = 0;
        private decimal amountPlusWastageAmount = 0;
        private decimal makingCharges = 0;
        private decimal stonesWeight = 0;
        private decimal stonesCharges = 0;
        private decimal grossPlusWstWeight = 0;
        private int rNo = 0;
        private decimal totalAmount = 0;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private long bodyPendingId = 0;
        private string consignmentNo = string.Empty;
        /// <summary>
        /// Starts at the session's default date, not at the current time as the other dates on the
        /// line do.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        /// <summary>
        /// Public field set by SetProductTaxes to the matched rate record's tax type, and reset to
        /// 0 when the entry's rate record is not in the session list. Assigning it raises no
        /// change.
        /// </summary>
        public int taxTypeId = 0;
        private decimal cessRate = 0;
        private decimal cess = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal shEdCessRate = 0;
        /// <summary>
        /// Ledger ids for each tax. SetProductTaxes fills them either from the rate record's sales
        /// accounts or from the line's contra account. These are plain fields and raise no change
        /// when assigned.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long BEDAccountId = 0;
        public long CessAccountId = 0;
        /// <summary>
        /// Assessable value rounded to 2 places. Every assignment, even of an unchanged value,
        /// starts the tax and Net calculation in FirePropertyChanged.
        /// </summary>
        private decimal calcAssVal =0;
        private decimal assValForVAT = 0;
        private decimal assValForVATInCC = 0;
        private decimal shEdCess = 0;
        private decimal assVal = 0;
        private decimal assValInCC = 0;
        private decimal cSTInCC = 0;
        /// <summary>
        /// Stone rows of the line. The StonesDataSource setter replaces the collection without
        /// raising a change, so a view bound to the old instance keeps it.
        /// </summary>
        private ObservableCollection<StoneDeatilsData> _stonesDataSource = new ObservableCollection<StoneDeatilsData>();
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private decimal saleDiscPercentage = 0;
        private decimal marginPercentage = 0;
        private decimal pRate = 0;
        private decimal salesRate = 0;
        private decimal ratioWithoutVAT = 0;
        private decimal ratioWithVAT = 0;
        private decimal sRate = 0;
        private long currencyId = 0;
        private decimal schemeQty = 0;
        private decimal bSchemeDiscRate = 0;
        private string expiryDateString = string.Empty;
        private CommonMstData supplier = new CommonMstData();
        private long isSerialNoProduct = 0;
        private bool isDuplicate = false;
        private CommonMstData location = new CommonMstData();
        private decimal validAvailableQty = 0;
        private decimal previousQty = 0;
        private decimal discRate = 0;
        private bool isNonInventory = false;
        private decimal stoneCarat = 0;
        /// <summary>
        /// Default factor from StoneCarat to StonesWeight: 5 carats give 1.0.
        /// </summary>
        private decimal stoneCF = 0.2M; private decimal givenPercentage = 0;
        private decimal actualWeight = 0;
        private string stoneDetailsListStr = string.Empty;
        private CommonMstData party = new CommonMstData();
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        private long againstRNo = 0;
        private decimal invQty = 0;
        private decimal returnQty = 0;
        private decimal returnBalance = 0;
        private decimal acceptedQty = 0;
        private decimal rejectedQty = 0;
        private decimal pendingRaisedQty = 0;
        private MstType productsGroupMstType = new MstType();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData transitBin = new CommonMstData();
        /// <summary>
        /// Defaults to DateTime.MinValue, so PendingVDateAsString reads 0001-01-01 until a date is
        /// set.
        /// </summary>
        private DateTime pendingVDate = new DateTime();
        private string pendingVDateAsddMMyyyy = string.Empty;
        private CommonMstData rack = new CommonMstData();
        /// <summary>
        /// Cleared whenever Product is set while RMA is enabled.
        /// </summary>
        private ObservableCollection<RMAData> rmaDataSource = new ObservableCollection<RMAData>();
        private int manualBarcode = 0;
        private int isUnique = 0;
        private bool isBarcodeEditable = true;
        private DateTime refBillDate = System.DateTime.Now;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private int pendingTypeId = 0;
        private long pendingId = 0;
        #endregion

        #region Public Properties
        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set
            {
                productsGroupMstType = value;
                FirePropertyChanged("ProductsGroupMstType");
            }
        }
        public decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set
            {
                pendingRaisedQty = value;
                FirePropertyChanged("PendingRaisedQty");
            }
        }
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }
        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set
            {
                acceptedQty = value;
                FirePropertyChanged("AcceptedQty");
            }
        }
        public decimal ReturnBalance
        {
            get { return returnBalance; }
            set
            {
                returnBalance = value;
                FirePropertyChanged("ReturnBalance");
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
        public decimal InvQty
        {
            get { return invQty; }
            set
            {
                invQty = value;
                FirePropertyChanged("InvQty");
            }
        }
        public long AgainstRNo
        {
            get { return againstRNo; }
            set
            {
                againstRNo = value;
                FirePropertyChanged("AgainstRNo");
            }
        }
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }
        public string StoneDetailsListStr
        {
            get { return stoneDetailsListStr; }
            set
            {
                stoneDetailsListStr = value;
                FirePropertyChanged("StoneDetailsListStr");
            }
        }
        /// <summary>
        /// Metal weight, derived from GrossWeight and GivenPercentage. Setting it directly
        /// recomputes only GoldAmount; TotalAmount and the taxes keep their values.
        /// </summary>
        public decimal ActualWeight
        {
            get { return actualWeight; }
            set
            {
                actualWeight = value;
                FirePropertyChanged("ActualWeight");
            }
        }
        /// <summary>
        /// Share of GrossWeight that counts as metal, in percent. At 100 ActualWeight equals
        /// GrossWeight, and at 0 both ActualWeight and GoldAmount become 0.
        /// </summary>
        public decimal GivenPercentage
        {
            get
            {
                return givenPercentage;
            }
            set
            {
                givenPercentage = value;
                FirePropertyChanged("GivenPercentage");
            }
        }
        /// <summary>
        /// Changing the factor alone does not rescale StonesWeight. It is applied only when
        /// StoneCarat is set.
        /// </summary>
        public decimal StoneCF
        {
            get { return stoneCF; }
            set
            {
                stoneCF = value;
                FirePropertyChanged("StoneCF");
            }
        }
        public decimal StoneCarat
        {
            get { return stoneCarat; }
            set
            {
                stoneCarat = value;
                FirePropertyChanged("StoneCarat");
            }
        }

        public bool IsNonInventory
        {
            get { return isNonInventory; }
            set
            {
                isNonInventory = value;
                FirePropertyChanged("IsNonInventory");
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
        public decimal PreviousQty
        {
            get { return previousQty; }
            set
            {
                previousQty = value;
                FirePropertyChanged("PreviousQty");
            }
        }
        public decimal ValidAvailableQty
        {
            get { return validAvailableQty; }
            set
            {
                validAvailableQty = value;
                FirePropertyChanged("ValidAvailableQty");
            }
        }
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");

            }
        }
        public bool IsDuplicate
        {
            get { return isDuplicate; }
            set
            {
                isDuplicate = value;
                FirePropertyChanged("IsDuplicate");
            }
        }
        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanged("IsSerialNoProduct");
            }
        }
        public ObservableCollection<StoneDeatilsData> StonesDataSource
        {
            get { return _stonesDataSource; }
            set { _stonesDataSource = value; }
        }
        public CommonMstData Supplier
        {
            get { return supplier; }
            set
            {
                supplier = value;
                FirePropertyChanged("Supplier");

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
        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set
            {
                transitBin = value;
                FirePropertyChanged("TransitBin");
            }
        }
        public DateTime PendingVDate
        {
            get { return pendingVDate; }
            set
            {
                pendingVDate = value;
                FirePropertyChanged("PendingVDate");
            }
        }        
        /// <summary>
        /// Derived on every read, so it raises no change of its own.
        /// </summary>
        public string PendingVDateAsString
        {
            get { return PendingVDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Kept apart from PendingVDate: setting either one leaves the other as it was.
        /// </summary>
        public string PendingVDateAsddMMyyyy
        {
            get
            {
                return pendingVDateAsddMMyyyy;
            }
            set
            {
                pendingVDateAsddMMyyyy = value;
                FirePropertyChanged("PendingVDateAsddMMyyyy");
            }
        } 
        /// <summary>
        /// Free text kept apart from ExpiryDate. Neither one updates the other.
        /// </summary>
        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set
            {
                expiryDateString = value;
                FirePropertyChanged("ExpiryDateString");

            }
        }
        /// <summary>
        /// Read from the backing field, formatted day first.
        /// </summary>
        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }
        public decimal BSchemeDiscRate
        {
            get { return bSchemeDiscRate; }
            set
            {
                bSchemeDiscRate = value;
                FirePropertyChanged("BSchemeDiscRate");
            }
        }
        public decimal SchemeQty
        {
            get
            {
                return schemeQty;
            }
            set
            {
                schemeQty = value;
                FirePropertyChanged("SchemeQty");

            }
        }
        public long CurrencyId
        {
            get
            {
                return currencyId;
            }
            set
            {
                currencyId = value;
                FirePropertyChanged("CurrencyId");
            }
        }
        public decimal SRate
        {
            get { return sRate; }
            set
            {
                sRate = value;
                FirePropertyChanged("SRate");
            }
        }
        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanged("RatioWithoutVAT");
            }
        }
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanged("RatioWithVAT");
            }
        }
        public decimal PRate
        {
            get { return pRate; }
            set
            {
                pRate = value;
                FirePropertyChanged("PRate");
            }
        }
        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set
            {
                saleDiscPercentage = value;
                FirePropertyChanged("SaleDiscPercentage");
            }
        }
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FirePropertyChanged("MarginPercentage");
            }
        }
        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }
        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }
        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }
        public CommonMstData Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }
        public CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }
        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }
        public CommonMstData Variant
        {
            get
            {
                return variant;
            }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }
        /// <summary>
        /// Set by the CalcAssVal branch as CST times the header exchange rate. It is a separate
        /// field from CstInCC below.
        /// </summary>
        public decimal CSTInCC
        {
            get
            {
                return cSTInCC;
            }
            set
            {
                cSTInCC = value;
                FirePropertyChanged("CSTInCC");
            }
        }
        public decimal AssValInCC
        {
            get
            {
                return assValInCC;
            }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }
        /// <summary>
        /// With inclusive prices this value absorbs the rounding remainder, so it can differ from
        /// CalcAssVal by a few hundredths. With exclusive prices it equals CalcAssVal.
        /// </summary>
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }
        /// <summary>
        /// Assigned only in the CalcAssVal branch and only when EnableVATCalculationOnSTInSales is
        /// on. With the option off it keeps its last value.
        /// </summary>
        public decimal AssValForVAT
        {
            get
            {
                return assValForVAT;
            }
            set
            {
                assValForVAT = value;
                FirePropertyChanged("AssValForVAT");
            }
        }
        public decimal AssValForVATInCC
        {
            get
            {
                return assValForVATInCC;
            }
            set
            {
                assValForVATInCC = value;
                FirePropertyChanged("AssValForVATInCC");
            }
        }
        public decimal SHEdCessRate
        {
            get
            {
                return shEdCessRate;
            }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }
        public decimal EdCessRate
        {
            get
            {
                return edCessRate;
            }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }
        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }
        public decimal CessRate
        {
            get
            {
                return cessRate;
            }
            set
            {
                cessRate = value;
                FirePropertyChanged("CessRate");
            }
        }

        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }
        public DateTime ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }
        /// <summary>
        /// Year-first text computed on each read. ExpiryDateAsddMMyyyy gives the same date day
        /// first.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return ExpiryDate.ToString("yyyy-MM-dd");
            }
        }
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }
        /// <summary>
        /// Computed on each read. Changing DeliveryDate raises only DeliveryDate, not this name.
        /// </summary>
        public string DeliveryDateAsyyyyMMdd
        {
            get
            {
                return DeliveryDate.ToString("yyyy-MM-dd");
            }
        }        
        public long BodyPendingId
        {
            get { return bodyPendingId; }
            set
            {
                bodyPendingId = value;
                FirePropertyChanged("BodyPendingId");
            }
        }
        public CommonMstData Rack
        {
            get { return rack; }
            set
            {
                rack = value;
                FirePropertyChanged("Rack");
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
        /// <summary>
        /// Unlike the other value setters, this one skips FirePropertyChanged. A new row number
        /// raises no notification and starts no recalculation.
        /// </summary>
        public int RNo
        {
            get { return rNo; }
            set
            {
                rNo = value;
            }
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
        /// <summary>
        /// Setting it, even to the same item, runs the Product branch again. That branch reloads
        /// the item's details, barcode flags, unit and tax rates; Qty and the weights are left as
        /// they were.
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
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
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
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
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
            get
            {
                return transporter;
            }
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
        public string PartNo2
        {
            get
            {
                return partNo2;
            }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");

            }
        }
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        /// <summary>
        /// Written by the CalcAssVal branch from the rounded VAT and the header exchange rate.
        /// </summary>
        public decimal VATInCC
        {
            get { return vatInCC; }
            set { vatInCC = value; FirePropertyChanged("VATInCC"); }
        }
        public decimal CstInCC
        {
            get { return cstInCC; }
            set { cstInCC = value; FirePropertyChanged("CstInCC"); }
        }
        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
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
        /// <summary>
        /// A change recomputes QtyInBase and GrossWeight. The GrossWeight change then runs the
        /// weight, amount and tax chain.
        /// </summary>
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
        public decimal UnitWeight
        {
            get { return unitWeight; }
            set { unitWeight = value; FirePropertyChanged("UnitWeight"); }
        }
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }
        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanged("DueDate"); }
        }
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }
        /// <summary>
        /// A change recomputes QtyInBase only. Weights and amounts do not depend on the conversion
        /// factor.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set { cf = value; FirePropertyChanged("CF"); }
        }
        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set { deliveryDate = value; FirePropertyChanged("DeliveryDate"); }
        }
        public string HSN
        {
            get { return hSN; }
            set { hSN = value; FirePropertyChanged("HSN"); }
        }
        /// <summary>
        /// A change looks up the conversion factor for the current Product and stores it in CF,
        /// which in turn updates QtyInBase.
        /// </summary>
        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
        }
        /// <summary>
        /// Weight of one piece before stones are taken off. A change runs the same recalculation as
        /// Qty but leaves WastageGrams as it was, because wastage is derived from RawWeight only
        /// when WastagePercentage is set.
        /// </summary>
        public decimal RawWeight
        {
            get { return rawWeight; }
            set { rawWeight = value; FirePropertyChanged("RawWeight"); }
        }
        /// <summary>
        /// Metal weight, normally Qty * RawWeight less StonesWeight. Setting it directly also
        /// starts the full chain, including a reload of tax rates.
        /// </summary>
        public decimal GrossWeight
        {
            get { return grossWeight; }
            set { grossWeight = value; FirePropertyChanged("GrossWeight"); }
        }
        /// <summary>
        /// Rate per unit of weight. It prices both ActualWeight and WastageGrams, so a change
        /// rebuilds GoldAmount, WastageAmount and TotalAmount.
        /// </summary>
        public decimal Gold
        {
            get { return gold; }
            set { gold = value; FirePropertyChanged("Gold"); }
        }
        public decimal GoldAmount
        {
            get { return goldAmount; }
            set { goldAmount = value; FirePropertyChanged("GoldAmount"); }
        }
        /// <summary>
        /// Percentage of RawWeight counted as wastage. Setting it recomputes WastageGrams; setting
        /// WastageGrams directly leaves this percentage unchanged.
        /// </summary>
        public decimal WastagePercentage
        {
            get { return wastagePercentage; }
            set { wastagePercentage = value; FirePropertyChanged("WastagePercentage"); }
        }
        public decimal WastageGrams
        {
            get { return wastageGrams; }
            set { wastageGrams = value; FirePropertyChanged("WastageGrams"); }
        }
        public decimal WastageAmount
        {
            get { return wastageAmount; }
            set { wastageAmount = value; FirePropertyChanged("WastageAmount"); }
        }
        /// <summary>
        /// Derived for display. TotalAmount is built from its parts directly, not from this value.
        /// </summary>
        public decimal AmountPlusWastageAmount
        {
            get { return amountPlusWastageAmount; }
            set { amountPlusWastageAmount = value; FirePropertyChanged("AmountPlusWastageAmount"); }
        }
        public decimal MakingCharges
        {
            get { return makingCharges; }
            set { makingCharges = value; FirePropertyChanged("MakingCharges"); }
        }
        public decimal StonesWeight
        {
            get { return stonesWeight; }
            set { stonesWeight = value; FirePropertyChanged("StonesWeight"); }
        }
        public decimal StonesCharges
        {
            get { return stonesCharges; }
            set { stonesCharges = value; FirePropertyChanged("StonesCharges"); }
        }
        public decimal GrossPlusWstWeight
        {
            get { return grossPlusWstWeight; }
            set { grossPlusWstWeight = value; FirePropertyChanged("GrossPlusWstWeight"); }
        }
        public decimal TotalWeight
        {
            get { return totalWeight; }
            set { totalWeight = value; FirePropertyChanged("TotalWeight"); }
        }
        /// <summary>
        /// Has no branch of its own. Setting it directly changes no tax until a later change stores
        /// CalcAssVal.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }
        public decimal CalcAssVal
        {
            get { return calcAssVal; }
            set { calcAssVal = value; FirePropertyChanged("CalcAssVal"); }
        }
        /// <summary>
        /// Set together with IsUnique from the item's barcode type when Product changes with RMA
        /// enabled. The code here uses only 0 and 1 for both flags.
        /// </summary>
        public int ManualBarcode
        {
            get { return manualBarcode; }
            set { manualBarcode = value; FirePropertyChanged("ManualBarcode"); }
        }
        public int IsUnique
        {
            get { return isUnique; }
            set { isUnique = value; FirePropertyChanged("IsUnique"); }
        }
        /// <summary>
        /// The setter replaces the collection without raising a change.
        /// </summary>
        public ObservableCollection<RMAData> RMADataSource
        {
            get { return rmaDataSource; }
            set { rmaDataSource = value; }
        }
        public bool IsBarcodeEditable
        {
            get { return isBarcodeEditable; }
            set
            {
                isBarcodeEditable = value;
                FirePropertyChanged("IsBarcodeEditable");
            }
        }
        public string DateAsString
        {
            get
            {
                return Date.ToString("yyyy-MM-dd");
            }

        }
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }
        public string RefBillDateAsString
        {
            get
            {
                return RefBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The view model must be set before any property changes, because recalculation reads its
        /// header data and footer.
        /// </summary>
        public JewelleryOpeningStockBodyData(JewelleryOpeningStockViewModel viewModel)
        {
            _viewModel = viewModel;
            // Created here, so the lookups exist before any setter can reach a branch that needs
            // item data.
            _mph = new MasterPropertiesHelper();
        }
        #endregion

        #region Implementing INotify Members
        /// <summary>
        /// Raises the change first, then recalculates the fields that depend on the named property.
        /// Every setter calls this method, so an assignment inside a branch re-enters it for the
        /// assigned property. Setting Qty, for example, sets GrossWeight, which sets ActualWeight,
        /// GoldAmount and TotalAmount, reloads the tax rates and ends in the CalcAssVal branch.
        /// Changing the order of assignments in a branch changes which values the nested branches
        /// read.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // Outside code can only add or remove its own handlers, so the anonymous initial
            // handler keeps this from being null.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and recalculates nothing.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raised before the recalculation, so a handler sees this property's new value
                    // while the fields that depend on it still hold their old ones.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Each branch assigns this local before it is read, so its starting value of 0
                    // is never used.
                    decimal totalAssVal = 0;

                    // Selecting an item loads its base data, barcode flags, details, unit and tax
                    // rates.
                    if (propertyName == "Product")
                    {
                        // Assigning the empty instance re-enters this method for "Product". The
                        // lookups below then run in that nested call and again when this outer
                        // call resumes.
                        if(Product == null)
                        {
                            Product = new CommonMstData();
                        }


                        // Loaded before the barcode rules because both those rules and the detail
                        // copy below read it.
                        MstBaseUnitData mbud = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        // Barcode flags and serial rows are touched only with RMA enabled.
                        // Otherwise ManualBarcode, IsUnique and RMADataSource keep what they held
                        // for the previous item.
                        if (LoginUserOptions.EnableRMA)
                        {
                            // Cleared so that serial rows from the previously selected item do not
                            // stay on the line.
                            RMADataSource.Clear();

                            // A serial-number item gets a generated barcode that must be unique.
                            if (mbud.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerielNoProduct)))
                            {
                                ManualBarcode = 0;
                                IsUnique = 1;
                            }
                            else if (mbud.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ManualTypeProduct)))
                            {
                                // A manual-barcode item is typed in by the user. It must be unique
                                // only when duplicate barcodes are not allowed.
                                if (LoginUserOptions.DoNotAllowDuplicateBarcode)
                                {
                                    ManualBarcode = 1;
                                    IsUnique = 1;
                                }
                                else
                                {
                                    ManualBarcode = 1;
                                    IsUnique = 0;
                                }
                            }
                            else
                            {


                                // Any other barcode type gets a generated, non-unique barcode,
                                // whatever the batch check returns.
                                if (_viewModel.bvh.ValidationForBatchBarcodeTypes(mbud.IsSerialNoProduct))
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 0;
                                }
                                else
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 0;
                                }


                            }
                        }

                        // Used below only to choose the sales unit.
                        ItemPreferencesData preferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);

                        if (Product != null)
                        {

                            // Read from the backing field. These setters raise their own changes
                            // but have no branch, so they start no recalculation.
                            Code = product.Code;
                            Description = product.Description;
                            HSN = mbud.HSN;
                            // ImagePath takes whatever the photo lookup returns for the item's Id.
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            UnitWeight = mbud.Weight;
                            // Written to the backing field, so no IsNonInventory change is raised
                            // here.
                            isNonInventory = Convert.ToBoolean(mbud.IsNonInventory);
                            // Copied through the setter, unlike isNonInventory above, so this
                            // change is raised.
                            IsSerialNoProduct = mbud.IsSerialNoProduct;

                            // Runs after the null replacement above, because it reads
                            // product.Group and the attribute record for Product.Id.
                            SetProductAttributes();

                            // Copying the item name into LineInfo is controlled by a user option.
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = product.Name;
                            }

                            // The item's sales unit is preferred and the base unit is the fallback
                            // when the sales unit's Id is not positive. Setting Unit re-enters the
                            // Unit branch, which sets CF and QtyInBase.
                            if (preferencesData.SalesUnit.Id > 0)
                            {
                                Unit = preferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = mbud.BaseUnit;
                            }

                            // Runs after Unit and the details are set. GST rates depend on
                            // TotalAmount and qty, which this line already holds.
                            SetTaxRates();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0.0M;
                            Qty = 0.0M;
                            VATRate = 0.0M;
                        }

                    }
                    else if (propertyName == "ProductAlias")
                    {
                        // Bound selectors may clear this to null; an empty instance is stored so
                        // readers never see null. The same applies to the other master fields
                        // below.
                        if (ProductAlias == null)
                        {
                            ProductAlias = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductsGroupMstType")
                    {
                        if (ProductsGroupMstType == null)
                        {
                            ProductsGroupMstType = new MstType();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Size")
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Rack")
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Unit")
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // Uses the current Product, which the Product branch never leaves null.
                        MstBaseUnitData mbud = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        // The base unit always has CF 1. Otherwise the first alternative unit with
                        // the same Id supplies the factor. If none matches, CF keeps its previous
                        // value. Setting CF recalculates QtyInBase: with a factor of 12 and Qty 2,
                        // QtyInBase is 24.
                        if (mbud.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1.0M;
                        }
                        else
                        {
                            // Fetched only when the chosen unit is not the item's base unit.
                            List<ItemAlternativeUnitsData> iaudl = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);

                            // Stops at the first matching alternative unit, so a later entry for
                            // the same unit is ignored.
                            foreach (var item in iaudl)
                            {
                                if (item.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = item.ConversionFactor;
                                    break;
                                }
                            }
                        }
                    }
                    else if(propertyName == "ContraAccount")
                    {
                        if(ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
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
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "GrossWeight")
                    {
                        // Metal content from the percentage: 10 g gross at 91.6 gives 9.16 g. It
                        // is assigned before the lines below because they read ActualWeight.
                        ActualWeight = (GrossWeight / 100) * GivenPercentage;

                        GrossPlusWstWeight = ActualWeight + WastageGrams;

                        // GrossWeight excludes stones, so they are added back here. For example,
                        // Qty 1, RawWeight 12 and stones 2 give gross 10; with wastage 0.5 the
                        // total weight is 12.5.
                        TotalWeight = GrossWeight + WastageGrams + StonesWeight;

                        // The metal value is the weight times the Gold rate: 9.16 × 6000 = 54960.
                        GoldAmount = ActualWeight * Gold;

                        // Display total only. TotalAmount on the next line adds GoldAmount and
                        // WastageAmount itself: 54960 and 3000 give 57960 here.
                        AmountPlusWastageAmount = GoldAmount + WastageAmount;

                        // The line total is always the sum of these four parts. Every branch that
                        // changes one of them rebuilds it the same way.
                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;

                        // Tax rates are reloaded before the assessable value because GST rates
                        // depend on the new TotalAmount.
                        SetTaxRates();

                        // Taken after SetTaxRates, so an inclusive price is divided by the rates
                        // just loaded for the new amount.
                        totalAssVal = GetAssessableValue();

                        // The rounded value is stored, which triggers the CalcAssVal branch that
                        // computes taxes and Net.
                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName.Equals("ActualWeight"))
                    {
                        // GoldAmount is the only value this branch updates. The GrossWeight and
                        // GivenPercentage branches, which set ActualWeight, rebuild TotalAmount
                        // and the taxes themselves afterwards.
                        GoldAmount = ActualWeight * Gold;
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Uses the backing fields, so the conversion uses the values current at
                        // this point.
                        QtyInBase = qty * cf;
                    }
                    else if (propertyName == "Qty" || propertyName == "RawWeight")
                    {
                        // Uses the backing fields, as the CF branch does: Qty 3 in a unit with CF
                        // 0.5 gives QtyInBase 1.5. Only the StonesWeight branch compares stones
                        // against Qty * RawWeight, so lowering Qty or RawWeight below the stones
                        // weight makes the GrossWeight computed next negative.
                        QtyInBase = qty * cf;

                        // Gross weight is the metal only, net of stones. For example, Qty 2,
                        // RawWeight 5.5 and stones 1 give 10. Setting GrossWeight runs the whole
                        // weight and amount chain.
                        GrossWeight = Qty * RawWeight - StonesWeight;

                        // Recomputed here as well because Qty and RawWeight change the line even
                        // when GrossWeight keeps its value.
                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName.Equals("GivenPercentage"))
                    {
                        // Same steps as the GrossWeight branch except that TotalWeight is not
                        // recomputed, since it does not depend on ActualWeight. For example,
                        // GrossWeight 10 at 75 percent gives ActualWeight 7.5, and at Gold 6000 a
                        // GoldAmount of 45000.
                        ActualWeight = (GrossWeight / 100) * GivenPercentage;

                        GrossPlusWstWeight = ActualWeight + WastageGrams;

                        GoldAmount = ActualWeight * Gold;

                        AmountPlusWastageAmount = GoldAmount + WastageAmount;

                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;

                        SetTaxRates();

                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName == "Gold")
                    {
                        // GoldAmount follows the new rate through the current ActualWeight: 9.16 g
                        // at 6500 gives 59540.
                        GoldAmount = ActualWeight * Gold;

                        // Wastage is priced at the same Gold rate as the metal: 0.5 g × 6000 =
                        // 3000.
                        WastageAmount = (Gold * WastageGrams );

                        AmountPlusWastageAmount = GoldAmount + WastageAmount;

                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;

                        // Rates are reloaded here as in the GrossWeight and GivenPercentage
                        // branches, because GST rates are looked up for the new TotalAmount.
                        SetTaxRates();

                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName == "WastagePercentage")
                    {
                        // The percentage is applied to RawWeight, not GrossWeight: RawWeight 12 at
                        // 8 gives 0.96 g. Setting WastageGrams recalculates the amounts.
                        WastageGrams = (RawWeight / 100) * WastagePercentage;

                        // The footer is refreshed here and again in the WastageGrams branch this
                        // assignment triggers.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "WastageGrams")
                    {
                        // Priced at the current Gold rate: 0.96 g at 6000 gives 5760.
                        WastageAmount = Gold * WastageGrams;

                        AmountPlusWastageAmount = GoldAmount + WastageAmount;

                        GrossPlusWstWeight = GrossWeight + WastageGrams;

                        // Same formula as the GrossWeight branch: gross 10, wastage 0.96 and
                        // stones 2 give 12.96.
                        TotalWeight = GrossWeight  + WastageGrams + StonesWeight;

                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;

                        // This branch does not reload tax rates, unlike the GrossWeight,
                        // GivenPercentage and Gold branches. The rates last loaded apply to the
                        // new TotalAmount.
                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);

                        // Called after CalcAssVal, whose branch has already refreshed the footer
                        // once during this change.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "MakingCharges")
                    {
                        // Making charges 1500 added to GoldAmount 54960, WastageAmount 3000 and
                        // StonesCharges 0 give a TotalAmount of 59460.
                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;

                        // As in the WastageGrams branch, rates are not reloaded. The existing
                        // rates apply to the new TotalAmount.
                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName == "StoneCarat")
                    {
                        // Carats are converted with StoneCF: 5 carats × 0.2 gives 1.0. Setting
                        // StonesWeight re-enters the branch below.
                        StonesWeight = StoneCarat * StoneCF;
                    }
                    else if (propertyName == "StonesWeight")
                    {
                        // Stones may not weigh more than Qty * RawWeight. A larger value resets
                        // both the weight and the carats to 0, and each reset re-enters its own
                        // branch.
                        if (StonesWeight <= Qty * RawWeight)
                        {
                            // Setting GrossWeight already rebuilds TotalWeight through its own
                            // branch; it is set again here with the same formula.
                            GrossWeight = Qty * RawWeight - StonesWeight;

                            TotalWeight = GrossWeight + WastageGrams + StonesWeight;

                            // Refreshes the footer for the new weights. The amount chain started
                            // by GrossWeight above has already refreshed it once.
                            _viewModel.UpdateFooterData();
                        }
                        else
                        {
                            // Resetting the weight first means the nested StonesWeight call sees
                            // 0, which passes the check and rebuilds GrossWeight as Qty *
                            // RawWeight. For example, Qty 1, RawWeight 5 and stones 6 exceed the
                            // limit of 5, so stones become 0 and GrossWeight becomes 5.
                            StonesWeight = 0.0M;

                            // Clearing the carats re-enters the StoneCarat branch, which sets
                            // StonesWeight to 0 once more and runs the weight chain again.
                            StoneCarat = 0.0M;
                        }
                    }
                    else if (propertyName == "StonesCharges")
                    {
                        // Stones charges 2000 with GoldAmount 54960, WastageAmount 3000 and making
                        // charges 1500 give 61460. Rates are not reloaded here either.
                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;

                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Any single rate change recomputes the assessable value and, through
                        // CalcAssVal, all taxes and Net.
                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        // This branch and the other rate branches below run each time SetTaxRates
                        // or SetProductTaxes assigns a rate, so loading six rates runs the tax
                        // chain six times.
                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        totalAssVal = GetAssessableValue();

                        CalcAssVal = Math.Round(totalAssVal, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // End of every amount chain. It starts again from the unrounded assessable
                        // value, not the rounded CalcAssVal, so rounding is applied once per tax.
                        // ST and Cess are taken on the assessable value. EdCess is taken on ST, so
                        // ST must be set first: ST 1000 at EdCessRate 2 gives EdCess 20.
                        totalAssVal = GetAssessableValue();

                        // Reads the rate backing fields, which already hold the values being
                        // raised: 1000 at STRate 12 gives ST 120.00. EdCess and SHEdCess below are
                        // then taken on that 120.
                        ST = Math.Round((totalAssVal * stRate) / 100, 2);

                        EdCess = Math.Round((ST * edCessRate) / 100, 2);

                        // Also taken on ST: ST 120 at SHEdCessRate 1 gives 1.20.
                        SHEdCess = Math.Round((ST * shEdCessRate) / 100, 2);

                        // Taken on the assessable value, not on ST: 1000 at CessRate 1 gives
                        // 10.00.
                        Cess = Math.Round((totalAssVal * cessRate) / 100, 2);

                        // The VAT base is refreshed here. With exclusive prices it equals
                        // TotalAmount, because GetAssessableValueForVAT returns TotalAmount
                        // unchanged.
                        if (LoginUserOptions.EnableVATCalculationOnSTInSales)
                        {
                            AssValForVAT = GetAssessableValueForVAT();
                            // Converted at the header's rate for the currency column, without
                            // rounding.
                            AssValForVATInCC = assValForVAT * _viewModel._headerData.ExchangeRate;
                        }


                        // The VAT and CST base follows the option: the separate VAT base when it
                        // is on, the full assessable value otherwise.
                        if (LoginUserOptions.EnableVATCalculationOnSTInSales)
                        {
                            // With the option on, the base comes from GetAssessableValueForVAT:
                            // 2360 inclusive at VATRate 18 gives a base of 2000.00 and VAT of
                            // 360.00.
                            VAT = Math.Round((assValForVAT * vatRate) / 100, 2);

                            // Same base as VAT: 1050 inclusive at CSTRate 5 gives a base of
                            // 1000.00 and CST of 50.00.
                            CST = Math.Round((assValForVAT * cstRate) / 100, 2);
                        }
                        else
                        {
                            // Without the option, both taxes use the same base as ST and Cess.
                            VAT = Math.Round((totalAssVal * vatRate) / 100, 2);

                            CST = Math.Round((totalAssVal * cstRate) / 100, 2);
                        }

                        // With inclusive prices, totalAssVal1 is what is left of TotalAmount after
                        // the assessable value and the rounded taxes. Folding it into AssVal makes
                        // AssVal plus the taxes add back to TotalAmount. For example, 100
                        // inclusive at VATRate 18 gives an assessable value of 84.7457… and VAT
                        // 15.25. The remainder is 0.0042, so AssVal is 84.75 and Net is 100.00.
                        if (_viewModel._headerData.Inclusive)
                        {
                            // Reads the backing fields that were assigned just above, so it uses
                            // this call's rounded taxes.
                            decimal totalAssVal1 = TotalAmount - (totalAssVal + st + edCess + shEdCess + vat + cst + cess);

                            AssVal = Math.Round(totalAssVal + totalAssVal1, 2);

                            Net = Math.Round(assVal + ST + EdCess + SHEdCess + VAT + CST + Cess, 2);
                        }
                        else
                        {
                            AssVal = Math.Round(totalAssVal, 2);

                            // Exclusive example: TotalAmount 59460 at VATRate 3 with no other
                            // rates gives VAT 1783.80 and Net 61243.80.
                            Net = Math.Round(totalAssVal + ST + EdCess + SHEdCess + VAT + CST + Cess, 2);
                        }



                        // Amounts in the header's currency. They follow the header ExchangeRate at
                        // the time of the last recalculation, so an exchange rate of 0 makes all
                        // of them 0.
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                        // Converted from the already rounded taxes, with no further rounding: VAT
                        // 15.25 at ExchangeRate 0.012 gives 0.183.
                        VATInCC = vat * _viewModel._headerData.ExchangeRate;
                        CSTInCC = cst * _viewModel._headerData.ExchangeRate;
                        NetInCC = net * _viewModel._headerData.ExchangeRate;

                        // Refreshes the footer last, after every derived value of the line is
                        // final for this pass.
                        _viewModel.UpdateFooterData();
                    }
                }
            }

        }

        /// <summary>
        /// Base for VAT and CST alone. With inclusive prices only those two rates are backed out:
        /// 1180 at VATRate 18 gives 1000.00. With exclusive prices it is TotalAmount.
        /// </summary>
        decimal GetAssessableValueForVAT()
        {
            if (_viewModel._headerData.Inclusive)
            {
                // The divisor is 100 plus the VAT and CST rates only, so ST and the cesses do not
                // reduce this base. With rates of zero or more it is at least 100.
                return Math.Round((TotalAmount * 100) / (100 + vatRate + cstRate), 2);
            }
            else
            {
                return TotalAmount;
            }
        }

        /// <summary>
        /// Assessable value before tax. With inclusive prices it divides by 100 plus every rate,
        /// and ED cess and SHEd cess count only as a share of ST. For example, ST 10, EdCess 2,
        /// SHEdCess 1 and VAT 5 give 100 + 10 + 0.3 + 5 = 115.3, so 1153 inclusive gives 1000. The
        /// result is not rounded; callers round it. With exclusive prices it is TotalAmount as it
        /// stands.
        /// </summary>
        decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                // With rates of zero or more the divisor is at least 100. For example, STRate 12
                // with EdCessRate 2 and SHEdCessRate 1 adds 12 + 0.36, so 1123.6 inclusive gives
                // 1000.
                return ((TotalAmount * 100) / (100 + stRate + ((stRate * (edCessRate + shEdCessRate)) / 100) + vatRate + cstRate + cessRate));
            }
            else
            {
                return TotalAmount;
            }
        }

        /// <summary>
        /// Copies names for display only. The group comes from the selected item and the other
        /// attributes from its attribute record.
        /// </summary>
        void SetProductAttributes()
        {
            // The group name is read from the item itself, and the other names from this attribute
            // record.
            ItemAttributesData attrData = _mph.GetMstAttributesDataByGivenId(Product.Id);

            ProductGroup = product.Group.Name;
            ProductBrand = attrData.Brand.Name;
            ProductCategory = attrData.Category.Name;
            ProductSubCategory = attrData.SubCategory.Name;
            ProductType = attrData.Type.Name;
            ProductSubType = attrData.SubType.Name;
            ProductStyle = attrData.Style.Name;
            ProductVariant = attrData.Variant.Name;
        }

        /// <summary>
        /// Lookup order: with no tax class on the header, all rates are zero. Otherwise the
        /// product's own tax entries are used. If it has none, the parent's entries are used, but
        /// only when group-wise taxes are enabled. If none are found either way, all rates are
        /// zero. Each rate setter recalculates CalcAssVal, so one call can run the tax chain
        /// several times.
        /// </summary>
        public void SetTaxRates()
        {
            // Only the header's date and tax class are read here. SetProductTaxes filters the
            // item's entries by both.
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            // A tax class without a positive Id counts as none, and all rates go to zero.
            if (taxClass.Id > 0)
            {
                // The item's own entries come first.
                List<ItemTaxesData> itd = _mph.GetMstTaxesDataByGivenId(Product.Id);
                if (itd != null && itd.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, itd);
                }
                else
                {
                    if(LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // Falls back to the entries stored under the item's ParentId.
                        itd = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                        if (itd != null && itd.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, itd);
                        }
                        else
                        {
                            // Each zero assignment raises its rate and reruns the CalcAssVal
                            // chain, so every tax and Net ends with no tax added.
                            VATRate = 0;
                            CSTRate = 0;
                            STRate = 0;
                            EdCessRate = 0;
                            SHEdCessRate = 0;
                            CessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                        CessRate = 0;
                    }
                    
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                EdCessRate = 0;
                SHEdCessRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// Picks the newest tax entry for the header's tax class whose EffectiveFrom is on or
        /// before the header date. Entries dated after the voucher never apply. For example, with
        /// entries from two dates and a header date between them, the earlier entry is used. Its
        /// TaxRates id is then matched against the session's rate list, and the first match wins.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Ordered newest first. OrderByDescending keeps list order among equal dates, so of
            // two entries from the same day the one listed first wins.
            var v = (from vd in taxesDataSource
                     orderby vd.EffectiveFrom descending
                     where vd.EffectiveFrom <= headerDate
                     where vd.TaxClass.Id.Equals(taxClass.Id)
                     select vd);

            // Materialised once, so taxList[0] below is the newest entry that applies.
            List<ItemTaxesData> taxList = v.ToList();

            // Needs an applicable entry and a loaded session rate list. Otherwise the else branch
            // at the end clears the rates.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Matches the entry's TaxRates id against the rate records held for the session.
                List<TalleTor.DataModel.TaxRatesData> trdlist = LoginUserSession._taxRatesDataList.
                                             Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();

                if (trdlist.Count > 0)
                {
                    // Only the first matching record is used.
                    TalleTor.DataModel.TaxRatesData trd = trdlist[0];

                    // Kept on the line so other code can tell which tax type produced the rates.
                    taxTypeId = trd.TaxTypeId;

                    // A new helper for each call. It decides the GST kind and the rate for the
                    // current amount and quantity.
                    TalleTor.Helpers.GSTHelper gh = new TalleTor.Helpers.GSTHelper();

                    // GST rates come from the helper using TotalAmount and qty, so the rate can
                    // change as the amount changes. The first rate goes to VATRate and the out
                    // value goes to STRate. The cess rate is read from the record's EdCessRate.
                    if (gh.IsGSTTaxTypeId(trd))
                    {
                        decimal budget = 0;
                        // Assigning VATRate reruns CalcAssVal while STRate still holds its
                        // previous value. The assignments that follow rerun it until all GST rates
                        // are in place, so only the last pass reflects them all.
                        VATRate = gh.SetProductGSTTaxes(trd, TotalAmount, qty, out budget);


                        STRate = budget;
                        // Clears any IGST rate left from an earlier load, so the split rates apply
                        // alone.
                        CSTRate = 0;
                        CessRate = trd.EdCessRate;
                    }
                    else if (gh.IsIGSTTaxType(trd))
                    {
                        // IGST is carried entirely in CSTRate. VAT and ST are zeroed so only one
                        // GST form applies to the line.
                        CSTRate = gh.SetProductIGSTTaxes(trd, TotalAmount, qty);
                        VATRate = 0;
                        STRate = 0;
                        CessRate = trd.EdCessRate;
                    }
                    else
                    {
                        // Other tax types copy every rate from the record except Cess, which is
                        // set to 0.
                        VATRate = trd.VATRate;
                        CSTRate = trd.CSTRate;
                        STRate = trd.STRate;
                        EdCessRate = trd.EdCessRate;
                        SHEdCessRate = trd.SHEdCessRate;
                        CessRate = 0;
                    }

                    // Either the tax record names its own sales accounts, or every tax with a
                    // positive rate posts to this line's contra account. Account ids for taxes
                    // with a zero rate keep whatever they held before.
                    if (trd.DoesNotPostToSalesAccount)
                    {
                        STAccountId = trd.ServiceTaxAccountIdForSales;
                        EdCessAccountId = trd.EdCessAccountIdForSales;
                        SHEdCessAccountId = trd.SHEdCessAccountIdForSales;

                        VATAccountId = trd.VATAccountIdForSales;
                        CSTAccountId = trd.CSTAccountIdForSales;
                        // Cess posts to the record's EdCess sales account, matching the cess rate
                        // taken from EdCessRate in the GST branches.
                        CessAccountId = trd.EdCessAccountIdForSales;
                    }
                    else
                    {
                        // Uses the contra account held at this moment. A later ContraAccount
                        // change does not update these ids until taxes are loaded again.
                        if(STRate > 0) STAccountId = contraAccount.Id;
                        if(EdCessRate > 0) EdCessAccountId = contraAccount.Id;
                        if(SHEdCessRate > 0) SHEdCessAccountId = contraAccount.Id;
                        if(VATRate > 0) VATAccountId = contraAccount.Id;
                        if(CSTRate > 0) CSTAccountId = contraAccount.Id;
                        if(CessRate > 0) CessAccountId = contraAccount.Id;
                    }
                }
                else
                {
                    // An applicable entry exists, but its rate record is not in the session list,
                    // so the rates and the tax type are cleared.
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                    CessRate = 0;

                    taxTypeId = 0;
                }
            }
            else
            {
                // Reached when no entry matches the class and date, or when the session rate list
                // is empty.
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                EdCessRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// Whichever way EnableRMA is set, the result comes from GetBalanceByBranchAndLocation with
        /// the same arguments.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (LoginUserOptions.EnableRMA)
            {
                return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
            }
            else
            {
                return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
            }
        }

        /// <summary>
        /// Returns 0 unless the item, branch, location and storage bin ids are all positive. The
        /// first balance row matching all three places is used. If no row matches, the result is 0.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            // Any id of 0 or less returns 0 without a lookup.
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                // All balance rows for the item, across branches, locations and bins.
                List<ItemBalanceData> i = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (i != null && i.Count > 0)
                {
                    // Exact match on branch, location and bin. If several rows match, the first in
                    // list order is returned.
                    var v = i.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (v != null && v.Count > 0)
                    {
                        return (v[0].Balance);
                    }
                }
                else
                    return 0.0M;
            }

            // Reached for non-positive ids, and when rows exist but none of them match.
            return 0.0M;
        }

        /// <summary>
        /// The contra account comes from the view model's list entry that matches the item's
        /// purchase account. If no entry matches, or the match has no positive Id, the header's
        /// contra account is loaded from the database. If that has no positive Id either, the line
        /// gets an empty account.
        /// </summary>
        public void SetPurchaseAccountWhenProductChanged(ItemPreferencesData preferencesData)
        {
            // Matches list entries by the purchase account id from the item's preferences.
            List<CommonMstData> cmdlist = _viewModel.ContraAccountList.Where(x => x.Id.Equals(preferencesData.PurchaseAccount.BaseData.Id)).ToList();

            if (cmdlist != null && cmdlist.Count > 0)
            {
                // Every entry in the filtered list has the same Id, so each pass takes the same
                // branch. The assignment repeats once per entry, and each one raises
                // ContraAccount.
                foreach (CommonMstData c in cmdlist)
                {
                    if (c.Id > 0)
                    {
                        // Takes the first match. The loop variable is used only for the Id test.
                        ContraAccount = cmdlist[0];
                    }
                    else
                    {
                        if (_viewModel._headerData.ContraAccount.Id > 0)
                        {
                            // Loaded from the database by the header's contra account id, passed
                            // as a string.
                            ContraAccount = new ListHelper().GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                        }
                        else
                        {
                            // Assigning null already re-enters the ContraAccount branch, which
                            // swaps in an empty instance before the next line runs.
                            ContraAccount = null;
                            ContraAccount = new CommonMstData();
                        }
                    }
                }
            }
            else
            {
                if (_viewModel._headerData.ContraAccount.Id > 0)
                {
                    ContraAccount = new ListHelper().GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                }
                else
                {
                    ContraAccount = null;
                    ContraAccount = new CommonMstData();
                }
            }
        }
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
            }

        }

        #endregion
    }
}
