using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PrivoLia.TransactionsModel;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// One line of a jewellery sales invoice, order or return.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class JewellerySalesInvoicesBodyData : INotifyPropertyChanged
    {
        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();

        private JewellerySalesInvoicesViewModel _viewModel;

        public int taxTypeId = 0;

        private long againstRNo = 0;
        private long againstTransId = 0;
        private decimal amountPlusWastageAmount = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal bSchemeDiscRate = decimal.Zero;
        private decimal balance = decimal.Zero;
        private string barcode = string.Empty;
        private CommonMstData brand = new CommonMstData();
        private decimal cF = decimal.Zero;
        private decimal cST = decimal.Zero;
        private decimal cSTRate = decimal.Zero;
        private CommonMstData category = new CommonMstData();
        private decimal cess = decimal.Zero;
        private decimal cessRate = decimal.Zero;
        private string code = string.Empty;
        private CommonMstData color = new CommonMstData();
        private string consignmentNo = string.Empty;
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private long currencyId = 0;
        private DateTime date = DateTime.Now;
        private DateTime deliveryDate = DateTime.Now;
        private string deliveryDateAsyyyyMMdd = string.Empty;
        private string description = string.Empty;
        private decimal disc = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private DocumentAttachment documentAttachmentsData = new DocumentAttachment();
        private decimal edCess = decimal.Zero;
        private decimal edCessRate = decimal.Zero;
        private decimal exchangeRate = decimal.Zero;
        private CommonMstData executive = new CommonMstData();
        private DateTime expiryDate = DateTime.Now;
        private string expiryDateAsString = string.Empty;
        private string expiryDateAsddMMyyyy = string.Empty;
        private string expiryDateString = string.Empty;
        private bool fromAddProductsWindow = false;
        private decimal gold = decimal.Zero;
        private decimal goldAmount = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private decimal grossPlusWstWeight = decimal.Zero;
        private decimal grossWeight = decimal.Zero;
        private decimal invQty = decimal.Zero;
        private long isSerialNoProduct = 0;
        private int isUnique = 0;
        private string lineInfo = string.Empty;
        private decimal makingCharges = decimal.Zero;
        private decimal marginPercentage = decimal.Zero;
        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private decimal net = decimal.Zero;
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
        private string pendingRefBillDate = string.Empty;
        private string pendingRefBillNo = string.Empty;
        private int pendingTypeId = 0;
        private string pendingVNo = string.Empty;
        private CommonMstData product = new CommonMstData();
        private CommonMstData productAlias = new CommonMstData();
        private string productGroup = string.Empty;
        private decimal qty = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private ObservableCollection<RMAData> rMADataSource = new ObservableCollection<RMAData>();
        private int rNo = 0;
        private CommonMstData rack = new CommonMstData();
        private decimal rate = decimal.Zero;
        private decimal ratioWithVAT = decimal.Zero;
        private decimal ratioWithoutVAT = decimal.Zero;
        private decimal rawWeight = decimal.Zero;
        private string refBillNo = string.Empty;
        private decimal returnBalance = decimal.Zero;
        private decimal returnQty = decimal.Zero;
        private decimal sRate = decimal.Zero;
        private decimal sT = decimal.Zero;
        private decimal sTRate = decimal.Zero;
        private decimal saleDiscPercentage = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        private decimal schemeQty = decimal.Zero;
        private CommonMstData size = new CommonMstData();
        private decimal stoneCF = decimal.Zero;
        private decimal stoneCarat = decimal.Zero;
        private string stoneDetailsListStr = string.Empty;
        private decimal stonesCharges = decimal.Zero;
        private ObservableCollection<RalbeFen.Jewellery.StoneDeatilsData> stonesDataSource = new ObservableCollection<RalbeFen.Jewellery.StoneDeatilsData>();
        private decimal stonesWeight = decimal.Zero;
        private CommonMstData style = new CommonMstData();
        private string styleNo = string.Empty;
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private decimal totalAmount = decimal.Zero;
        private decimal totalWeight = decimal.Zero;
        private CommonMstData type = new CommonMstData();
        private int uPLUG = 0;
        private CommonMstData unit = new CommonMstData();
        private decimal vAT = decimal.Zero;
        private decimal vATRate = decimal.Zero;
        private CommonMstData variant = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private decimal wastageAmount = decimal.Zero;
        private decimal wastageGrams = decimal.Zero;
        private decimal wastagePercentage = decimal.Zero;

        public JewellerySalesInvoicesBodyData(JewellerySalesInvoicesViewModel viewModel)
        {
            _viewModel = viewModel;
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

        public decimal AmountPlusWastageAmount
        {
            get { return amountPlusWastageAmount; }
            set { amountPlusWastageAmount = value; FirePropertyChanged("AmountPlusWastageAmount"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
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

        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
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

        public decimal CessRate
        {
            get { return cessRate; }
            set { cessRate = value; FirePropertyChanged("CessRate"); }
        }

        public string Code
        {
            get { return code; }
            set { code = value; FirePropertyChanged("Code"); }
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

        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        public DocumentAttachment DocumentAttachmentsData
        {
            get { return documentAttachmentsData; }
            set { documentAttachmentsData = value; FirePropertyChanged("DocumentAttachmentsData"); }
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

        public bool FromAddProductsWindow
        {
            get { return fromAddProductsWindow; }
            set { fromAddProductsWindow = value; FirePropertyChanged("FromAddProductsWindow"); }
        }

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

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }

        public decimal GrossPlusWstWeight
        {
            get { return grossPlusWstWeight; }
            set { grossPlusWstWeight = value; FirePropertyChanged("GrossPlusWstWeight"); }
        }

        public decimal GrossWeight
        {
            get { return grossWeight; }
            set { grossWeight = value; FirePropertyChanged("GrossWeight"); }
        }

        public decimal InvQty
        {
            get { return invQty; }
            set { invQty = value; FirePropertyChanged("InvQty"); }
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

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public decimal MakingCharges
        {
            get { return makingCharges; }
            set { makingCharges = value; FirePropertyChanged("MakingCharges"); }
        }

        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set { marginPercentage = value; FirePropertyChanged("MarginPercentage"); }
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

        public decimal RawWeight
        {
            get { return rawWeight; }
            set { rawWeight = value; FirePropertyChanged("RawWeight"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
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

        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        public decimal StoneCF
        {
            get { return stoneCF; }
            set { stoneCF = value; FirePropertyChanged("StoneCF"); }
        }

        public decimal StoneCarat
        {
            get { return stoneCarat; }
            set { stoneCarat = value; FirePropertyChanged("StoneCarat"); }
        }

        public string StoneDetailsListStr
        {
            get { return stoneDetailsListStr; }
            set { stoneDetailsListStr = value; FirePropertyChanged("StoneDetailsListStr"); }
        }

        public decimal StonesCharges
        {
            get { return stonesCharges; }
            set { stonesCharges = value; FirePropertyChanged("StonesCharges"); }
        }

        public ObservableCollection<RalbeFen.Jewellery.StoneDeatilsData> StonesDataSource
        {
            get { return stonesDataSource; }
            set { stonesDataSource = value; FirePropertyChanged("StonesDataSource"); }
        }

        public decimal StonesWeight
        {
            get { return stonesWeight; }
            set { stonesWeight = value; FirePropertyChanged("StonesWeight"); }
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

        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set { totalWeight = value; FirePropertyChanged("TotalWeight"); }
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

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        public decimal WastageAmount
        {
            get { return wastageAmount; }
            set { wastageAmount = value; FirePropertyChanged("WastageAmount"); }
        }

        public decimal WastageGrams
        {
            get { return wastageGrams; }
            set { wastageGrams = value; FirePropertyChanged("WastageGrams"); }
        }

        public decimal WastagePercentage
        {
            get { return wastagePercentage; }
            set { wastagePercentage = value; FirePropertyChanged("WastagePercentage"); }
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

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The item's tax rates for the header's tax class on the header date (all 0 without a
        /// tax class or an entry).
        /// </summary>
        public void SetTaxRates()
        {
            PrivoLia.Helpers.BodyTaxRates rates = PrivoLia.Helpers.BodyRatesHelper.GetTaxRates(_mph, Product, _viewModel._headerData.TaxClass, _viewModel._headerData.Date, GrossMinusDisc, Qty);
            VATRate = rates.VATRate;
            CSTRate = rates.CSTRate;
            STRate = rates.STRate;
            EdCessRate = rates.EdCessRate;
            CessRate = rates.CessRate;
        }

        /// <summary>
        /// On an inclusive bill the assessable value is the amount less the taxes it holds, as
        /// the point-of-sale lines take their inclusive gross; otherwise the amount itself.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
                AssVal = GrossMinusDisc * 100 / (100 + STRate + (STRate * EdCessRate / 100) + VATRate + CSTRate + CessRate);
            else
                AssVal = GrossMinusDisc;
        }
    
        /// <summary>
        /// The quantity of the product that can still be returned from the given bin: sold through
        /// sales invoices less what this menu item has taken back.
        /// </summary>
        public decimal GetBarcodeProductReturnBalanceByBranchAndLocation(long binId, CommonMstData givenProduct)
        {
            if (givenProduct != null && givenProduct.Id > 0 && binId > 0)
                return _mph.GetProductMstReturnBalanceDataByGivenIdAndBinId(givenProduct.Id, binId, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesInvoices), _viewModel._menuItemId);
            return 0;
        }

        private decimal mrp;

        /// <summary>The barcode's MRP, as the search panel lists it (rows of one barcode are matched on it).</summary>
        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanged("MRP"); }
        }
    }
}
