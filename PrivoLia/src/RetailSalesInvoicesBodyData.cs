using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// One line of a retail sales invoice.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class RetailSalesInvoicesBodyData : INotifyPropertyChanged
    {
        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();

        private RetailSalesInvoicesViewModel _viewModel;

        private decimal addlComm = decimal.Zero;
        private decimal addlCommissionRate = decimal.Zero;
        private decimal applicableQty = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal balance = decimal.Zero;
        private string barcode = string.Empty;
        private string barcodeImage = string.Empty;
        private long batchId = 0;
        private decimal billDiscAfterNet = decimal.Zero;
        private decimal billDiscAfterNetPerQty = decimal.Zero;
        private List<XElement> bodyWiseSchemeValuesList = new List<XElement>();
        private decimal cST = decimal.Zero;
        private long cSTAccountId = 0;
        private decimal cSTRate = decimal.Zero;
        private CommonMstData color = new CommonMstData();
        private string description = string.Empty;
        private decimal disc = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private CommonMstData executive = new CommonMstData();
        private decimal finalNet = decimal.Zero;
        private decimal gMD = decimal.Zero;
        private ObservableCollection<AccountingGiftProductsBodyData> giftDataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
        private decimal gross = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private string hSN = string.Empty;
        private byte[] image = null;
        private string imagePath = string.Empty;
        private decimal incRate = decimal.Zero;
        private int isReturnedorExchanged = 0;
        private long isSerialNoProduct = 0;
        private decimal mRP = decimal.Zero;
        private decimal mRPAmount = decimal.Zero;
        private decimal margin = decimal.Zero;
        private decimal net = decimal.Zero;
        private string partNo2 = string.Empty;
        private decimal pendingRaisedQty = decimal.Zero;
        private ItemMstData product = null;
        private CommonMstData productBrand = new CommonMstData();
        private CommonMstData productCategory = new CommonMstData();
        private string productCode = string.Empty;
        private string productGroup = string.Empty;
        private CommonMstData productStyle = new CommonMstData();
        private CommonMstData productSubCategory = new CommonMstData();
        private CommonMstData productSubType = new CommonMstData();
        private CommonMstData productType = new CommonMstData();
        private CommonMstData productVariant = new CommonMstData();
        private decimal purchaseRate = decimal.Zero;
        private decimal qty = decimal.Zero;
        private int rNo = 0;
        private decimal rate = decimal.Zero;
        private int refProductRNo = 0;
        private decimal returnBalance = decimal.Zero;
        private decimal sT = decimal.Zero;
        private long sTAccountId = 0;
        private decimal sTRate = decimal.Zero;
        private PartyMstData salesAccount = new PartyMstData();
        private CommonMstData scheme = new CommonMstData();
        private decimal schemeDisc = decimal.Zero;
        private decimal schemeDiscRate = decimal.Zero;
        private MstType schemeType = new MstType();
        private CommonMstData size = new CommonMstData();
        private string styleNo = string.Empty;
        private CommonMstData unit = new CommonMstData();
        private decimal vAT = decimal.Zero;
        private long vATAccountId = 0;
        private decimal vATRate = decimal.Zero;

        public RetailSalesInvoicesBodyData(RetailSalesInvoicesViewModel viewModel)
        {
            _viewModel = viewModel;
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

        public decimal ApplicableQty
        {
            get { return applicableQty; }
            set { applicableQty = value; FirePropertyChanged("ApplicableQty"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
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

        public string BarcodeImage
        {
            get { return barcodeImage; }
            set { barcodeImage = value; FirePropertyChanged("BarcodeImage"); }
        }

        public long BatchId
        {
            get { return batchId; }
            set { batchId = value; FirePropertyChanged("BatchId"); }
        }

        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set { billDiscAfterNet = value; FirePropertyChanged("BillDiscAfterNet"); }
        }

        public decimal BillDiscAfterNetPerQty
        {
            get { return billDiscAfterNetPerQty; }
            set { billDiscAfterNetPerQty = value; FirePropertyChanged("BillDiscAfterNetPerQty"); }
        }

        public List<XElement> BodyWiseSchemeValuesList
        {
            get { return bodyWiseSchemeValuesList; }
            set { bodyWiseSchemeValuesList = value; FirePropertyChanged("BodyWiseSchemeValuesList"); }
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

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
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

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public decimal FinalNet
        {
            get { return finalNet; }
            set { finalNet = value; FirePropertyChanged("FinalNet"); }
        }

        public decimal GMD
        {
            get { return gMD; }
            set { gMD = value; FirePropertyChanged("GMD"); }
        }

        public ObservableCollection<AccountingGiftProductsBodyData> GiftDataSource
        {
            get { return giftDataSource; }
            set { giftDataSource = value; FirePropertyChanged("GiftDataSource"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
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

        public byte[] Image
        {
            get { return image; }
            set { image = value; FirePropertyChanged("Image"); }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath"); }
        }

        public decimal IncRate
        {
            get { return incRate; }
            set { incRate = value; FirePropertyChanged("IncRate"); }
        }

        public int IsReturnedorExchanged
        {
            get { return isReturnedorExchanged; }
            set { isReturnedorExchanged = value; FirePropertyChanged("IsReturnedorExchanged"); }
        }

        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set { isSerialNoProduct = value; FirePropertyChanged("IsSerialNoProduct"); }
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

        public decimal Margin
        {
            get { return margin; }
            set { margin = value; FirePropertyChanged("Margin"); }
        }

        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }

        public decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set { pendingRaisedQty = value; FirePropertyChanged("PendingRaisedQty"); }
        }

        public ItemMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public CommonMstData ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; FirePropertyChanged("ProductBrand"); }
        }

        public CommonMstData ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; FirePropertyChanged("ProductCategory"); }
        }

        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; FirePropertyChanged("ProductCode"); }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        public CommonMstData ProductStyle
        {
            get { return productStyle; }
            set { productStyle = value; FirePropertyChanged("ProductStyle"); }
        }

        public CommonMstData ProductSubCategory
        {
            get { return productSubCategory; }
            set { productSubCategory = value; FirePropertyChanged("ProductSubCategory"); }
        }

        public CommonMstData ProductSubType
        {
            get { return productSubType; }
            set { productSubType = value; FirePropertyChanged("ProductSubType"); }
        }

        public CommonMstData ProductType
        {
            get { return productType; }
            set { productType = value; FirePropertyChanged("ProductType"); }
        }

        public CommonMstData ProductVariant
        {
            get { return productVariant; }
            set { productVariant = value; FirePropertyChanged("ProductVariant"); }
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

        public int RefProductRNo
        {
            get { return refProductRNo; }
            set { refProductRNo = value; FirePropertyChanged("RefProductRNo"); }
        }

        public decimal ReturnBalance
        {
            get { return returnBalance; }
            set { returnBalance = value; FirePropertyChanged("ReturnBalance"); }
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

        public PartyMstData SalesAccount
        {
            get { return salesAccount; }
            set { salesAccount = value; FirePropertyChanged("SalesAccount"); }
        }

        public CommonMstData Scheme
        {
            get { return scheme; }
            set { scheme = value; FirePropertyChanged("Scheme"); }
        }

        public decimal SchemeDisc
        {
            get { return schemeDisc; }
            set { schemeDisc = value; FirePropertyChanged("SchemeDisc"); }
        }

        public decimal SchemeDiscRate
        {
            get { return schemeDiscRate; }
            set { schemeDiscRate = value; FirePropertyChanged("SchemeDiscRate"); }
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

        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanged("StyleNo"); }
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

        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; FirePropertyChanged("VATRate"); }
        }

        /// <summary>
        /// Barcode products use the same lookup as any other product.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, ItemMstData givenProduct)
        {
            return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct.BaseData);
        }

        /// <summary>
        /// The quantity of the product that can still be returned from the given bin: sold through
        /// sales invoices less what this menu item has taken back.
        /// </summary>
        public decimal GetBarcodeProductReturnBalanceByBranchAndLocation(long binId, ItemMstData givenProduct)
        {
            if (givenProduct.BaseData.Id > 0 && binId > 0)
                return _mph.GetProductMstReturnBalanceDataByGivenIdAndBinId(givenProduct.BaseData.Id, binId,
                    System.Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesInvoices), _viewModel._menuItemId);
            return 0;
        }

        /// <summary>
        /// MRP, Rate and DiscRate from the latest entry of the header's price list for this line's
        /// unit, effective on the invoice date; zero when there is none.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            ItemRatesData rd = GetPriceListRate();
            MRP = rd != null ? rd.MRP : 0;
            Rate = rd != null ? rd.Rate : 0;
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

        private ItemRatesData GetPriceListRate()
        {
            return Helpers.BodyRatesHelper.GetPriceListRate(_mph, Product.BaseData.Id, unit.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.Date);
        }

        /// <summary>
        /// VAT, CST and ST rates of the line for the header's tax class on the invoice date (BodyRatesHelper).
        /// </summary>
        public void SetTaxRates()
        {
            Helpers.BodyTaxRates t = Helpers.BodyRatesHelper.GetTaxRates(_mph, Product.BaseData, _viewModel._headerData.TaxClass, _viewModel._headerData.Date, grossMinusDisc, qty);
            VATRate = t.VATRate;
            CSTRate = t.CSTRate;
            STRate = t.STRate;
        }

        /// <summary>
        /// Rate without tax, per unit, on inclusive invoices; the plain rate otherwise. With qty 0
        /// IncRate keeps its value.
        /// </summary>
        public void SetIncRate()
        {
            if (!_viewModel._headerData.Inclusive)
                IncRate = Rate;
            else if (qty > 0)
                IncRate = Helpers.BodyRatesHelper.GetExclusiveAmount(gross, sTRate, 0, 0, vATRate, cSTRate, 0) / qty;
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
        /// The body-wise scheme's tier for this line alone: of the line's scheme rows, the one with
        /// the highest ApplicableQty that the line's quantity reaches gives DiscRate, or, when its
        /// rate is not positive, the discount amount DiscValue; no tier reached clears both.
        /// </summary>
        public void ApplyBodyWiseSchemeValue()
        {
            XElement tier = (BodyWiseSchemeValuesList ?? new List<XElement>())
                .Where(x => x.Attribute("MstId") != null && Scheme != null && x.Attribute("MstId").Value.Equals(Scheme.Id.ToString()))
                .OrderByDescending(x => System.Convert.ToDecimal(x.Attribute("ApplicableQty").Value))
                .FirstOrDefault(x => Qty >= System.Convert.ToDecimal(x.Attribute("ApplicableQty").Value));
            ApplicableQty = tier != null ? System.Convert.ToDecimal(tier.Attribute("ApplicableQty").Value) : 0;
            DiscRate = tier != null ? System.Convert.ToDecimal(tier.Attribute("DiscRate").Value) : 0;
            if (DiscRate <= 0)
                Disc = tier != null ? System.Convert.ToDecimal(tier.Attribute("DiscValue").Value) : 0;
        }

        /// <summary>
        /// The product's preferred sales account when it is among the view model's sales accounts;
        /// else the header's sales account, or an empty account when that has no id.
        /// </summary>
        public void SetSalesAccountWhenProductChanged()
        {
            PartyMstData account = _viewModel.SalesAccountList.FirstOrDefault(x => x.BaseData.Id > 0 && Product != null
                && x.BaseData.Id.Equals(Product.PreferencesData.SalesAccount.BaseData.Id));
            if (account == null)
                account = _viewModel._headerData.SalesAccount != null && _viewModel._headerData.SalesAccount.BaseData.Id > 0 ? _viewModel._headerData.SalesAccount : new PartyMstData();
            SalesAccount = account;
        }

    }
}
