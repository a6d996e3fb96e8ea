using System;
using System.ComponentModel;
using System.Linq;
using PrivoLia.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// One line of a retail purchase voucher.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class RetailPurchaseVouchersBodyData : INotifyPropertyChanged
    {
        private RetailPurchaseVouchersABViewModel _viewModel;
        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();

        public int taxTypeId = 0;

        private decimal add = decimal.Zero;
        private decimal addlCommissionRate = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private string barcodeNumber = string.Empty;
        private PartyMstData branch = null;
        private CommonMstData brand = new CommonMstData();
        private decimal cST = decimal.Zero;
        private decimal cSTRate = decimal.Zero;
        private CommonMstData category = new CommonMstData();
        private decimal cess = decimal.Zero;
        private decimal cessRate = decimal.Zero;
        private CommonMstData color = new CommonMstData();
        private PartyMstData contraAccount = new PartyMstData();
        private DateTime date = DateTime.Now;
        private string dateAsString = string.Empty;
        private decimal disc = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private decimal edCess = decimal.Zero;
        private decimal edCessRate = decimal.Zero;
        private CommonMstData executive = new CommonMstData();
        private decimal gross = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private byte[] image = null;
        private string imagePath = string.Empty;
        private int isSold = 0;
        private decimal lBT = decimal.Zero;
        private decimal lBTRate = decimal.Zero;
        private decimal less = decimal.Zero;
        private decimal mRP = decimal.Zero;
        private decimal margin = decimal.Zero;
        private decimal net = decimal.Zero;
        private string partNo2 = string.Empty;
        private PartyMstData party = null;
        private ItemMstData product = null;
        private string purchaseRateText = string.Empty;
        private decimal qty = decimal.Zero;
        private int rNo = 0;
        private decimal rate = decimal.Zero;
        private DateTime refBillDate = DateTime.Now;
        private string refBillDateAsString = string.Empty;
        private string refBillNo = string.Empty;
        private int referenceRNo = 0;
        private string remarks = string.Empty;
        private decimal sDiscRate = decimal.Zero;
        private decimal sHEdCess = decimal.Zero;
        private decimal sHEdCessRate = decimal.Zero;
        private decimal sT = decimal.Zero;
        private decimal sTRate = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        private SizeSetSizesData size = new SizeSetSizesData();
        private CommonMstData sizeCommonmstData = new CommonMstData();
        private int sizeOrderNo = 0;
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
        private CommonMstData voucherType = new CommonMstData();

        public RetailPurchaseVouchersBodyData(RetailPurchaseVouchersABViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal Add
        {
            get { return add; }
            set { add = value; FirePropertyChanged("Add"); }
        }

        public decimal AddlCommissionRate
        {
            get { return addlCommissionRate; }
            set { addlCommissionRate = value; FirePropertyChanged("AddlCommissionRate"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        public string BarcodeNumber
        {
            get { return barcodeNumber; }
            set { barcodeNumber = value; FirePropertyChanged("BarcodeNumber"); }
        }

        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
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

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; FirePropertyChanged("EdCessRate"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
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

        public int IsSold
        {
            get { return isSold; }
            set { isSold = value; FirePropertyChanged("IsSold"); }
        }

        public decimal LBT
        {
            get { return lBT; }
            set { lBT = value; FirePropertyChanged("LBT"); }
        }

        public decimal LBTRate
        {
            get { return lBTRate; }
            set { lBTRate = value; FirePropertyChanged("LBTRate"); }
        }

        public decimal Less
        {
            get { return less; }
            set { less = value; FirePropertyChanged("Less"); }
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

        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }

        public PartyMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }

        public ItemMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public string PurchaseRateText
        {
            get { return purchaseRateText; }
            set { purchaseRateText = value; FirePropertyChanged("PurchaseRateText"); }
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

        public int ReferenceRNo
        {
            get { return referenceRNo; }
            set { referenceRNo = value; FirePropertyChanged("ReferenceRNo"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set { sDiscRate = value; FirePropertyChanged("SDiscRate"); }
        }

        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set { sHEdCess = value; FirePropertyChanged("SHEdCess"); }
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

        public SizeSetSizesData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        public CommonMstData SizeCommonmstData
        {
            get { return sizeCommonmstData; }
            set { sizeCommonmstData = value; FirePropertyChanged("SizeCommonmstData"); }
        }

        public int SizeOrderNo
        {
            get { return sizeOrderNo; }
            set { sizeOrderNo = value; FirePropertyChanged("SizeOrderNo"); }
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

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        /// <summary>
        /// The product's preferred sales account when it is among the view model's contra accounts;
        /// else the header's contra account, or an empty account when that has no id.
        /// </summary>
        public void SetSalesAccountWhenProductChanged()
        {
            PartyMstData account = _viewModel.ContraAccountList.FirstOrDefault(x => x.BaseData.Id > 0
                && x.BaseData.Id.Equals(product.PreferencesData.SalesAccount.BaseData.Id));
            if (account == null)
                account = _viewModel._headerData.ContraAccount.BaseData.Id > 0 ? _viewModel._headerData.ContraAccount : new PartyMstData();
            ContraAccount = account;
        }

        /// <summary>
        /// Rate from the latest entry of the header's price list for the product's base unit,
        /// effective on the voucher date; zero when there is none. MRP and DiscRate keep their values.
        /// </summary>
        public void SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct()
        {
            ItemRatesData rd = BodyRatesHelper.GetPriceListRate(_mph, Product.BaseData.Id, Product.BaseUnit.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.Date);
            Rate = rd != null ? rd.Rate : 0;
        }

        /// <summary>
        /// MRP, Rate and DiscRate from the latest entry of the header's price list for this line's
        /// unit, effective on the voucher date; zero when there is none.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            ItemRatesData rd = BodyRatesHelper.GetPriceListRate(_mph, Product.BaseData.Id, unit.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.Date);
            MRP = rd != null ? rd.MRP : 0;
            Rate = rd != null ? rd.Rate : 0;
            DiscRate = rd != null ? rd.DiscRate : 0;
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
            CessRate = t.CessRate;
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
