using System.ComponentModel;
using System.Linq;
using PrivoLia.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// One line of a retail purchase voucher (AB screen).
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class RetailPurchaseVouchersABBodyData : INotifyPropertyChanged
    {
        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();

        private RetailPurchaseVouchersABViewModel _viewModel;

        private decimal assVal = decimal.Zero;
        private decimal balance = decimal.Zero;
        private string barcode = string.Empty;
        private SizeSetSizesData baseSize = new SizeSetSizesData();
        private CommonMstData baseUnit = new CommonMstData();
        private CommonMstData brand = new CommonMstData();
        private decimal cF = decimal.Zero;
        private decimal cST = decimal.Zero;
        private long cSTAccountId = 0;
        private decimal cSTRate = decimal.Zero;
        private CommonMstData category = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private PartyMstData contraAccount = new PartyMstData();
        private decimal disc = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private decimal edCess = decimal.Zero;
        private long edCessAccountId = 0;
        private decimal edCessRate = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private long isSerialNoProduct = 0;
        private decimal mRP = decimal.Zero;
        private decimal margin = decimal.Zero;
        private decimal net = decimal.Zero;
        private decimal pendingBalanceQty = decimal.Zero;
        private long pendingId = 0;
        private decimal pendingQty = decimal.Zero;
        private decimal pendingRaisedQty = decimal.Zero;
        private string pendingVNo = string.Empty;
        private ItemMstData product = null;
        private decimal qty = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private int rNo = 0;
        private decimal rate = decimal.Zero;
        private long refTransId = 0;
        private decimal sDiscRate = decimal.Zero;
        private decimal sGross = decimal.Zero;
        private decimal sHEdCess = decimal.Zero;
        private long sHEdCessAccountId = 0;
        private decimal sHEdCessRate = decimal.Zero;
        private decimal sT = decimal.Zero;
        private long sTAccountId = 0;
        private decimal sTRate = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        private CommonMstData style = new CommonMstData();
        private string styleNo = string.Empty;
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private decimal vAT = decimal.Zero;
        private long vATAccountId = 0;
        private decimal vATRate = decimal.Zero;
        private CommonMstData variant = new CommonMstData();

        public RetailPurchaseVouchersABBodyData(RetailPurchaseVouchersABViewModel viewModel)
        {
            _viewModel = viewModel;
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

        public SizeSetSizesData BaseSize
        {
            get { return baseSize; }
            set { baseSize = value; FirePropertyChanged("BaseSize"); }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; FirePropertyChanged("BaseUnit"); }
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

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanged("ContraAccount"); }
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

        public decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set { pendingRaisedQty = value; FirePropertyChanged("PendingRaisedQty"); }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanged("PendingVNo"); }
        }

        public ItemMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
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

        public long RefTransId
        {
            get { return refTransId; }
            set { refTransId = value; FirePropertyChanged("RefTransId"); }
        }

        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set { sDiscRate = value; FirePropertyChanged("SDiscRate"); }
        }

        public decimal SGross
        {
            get { return sGross; }
            set { sGross = value; FirePropertyChanged("SGross"); }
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

        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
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

        public CommonMstData Type
        {
            get { return type; }
            set { type = value; FirePropertyChanged("Type"); }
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

        public CommonMstData Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }

        /// <summary>
        /// Barcode products use the same lookup as any other product.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, ItemMstData givenProduct)
        {
            return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct.BaseData);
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
        /// Tax rates of the line for the header's tax class on the voucher date (BodyRatesHelper).
        /// </summary>
        public void SetTaxRates()
        {
            BodyTaxRates t = BodyRatesHelper.GetTaxRates(_mph, Product.BaseData, _viewModel._headerData.TaxClass, _viewModel._headerData.Date, grossMinusDisc, qty);
            VATRate = t.VATRate;
            CSTRate = t.CSTRate;
            STRate = t.STRate;
            EdCessRate = t.EdCessRate;
            SHEdCessRate = t.SHEdCessRate;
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
