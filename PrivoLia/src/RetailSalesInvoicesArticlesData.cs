using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The article entry panel of the retail sales invoice: the scanned or chosen article with its
    /// unit, attributes, quantities, rates and amounts, which RetailSalesInvoicesViewModel adds to
    /// the body (AddArticlesDataToBody, AddingProductsToBody).
    /// </summary>
    public class RetailSalesInvoicesArticlesData : INotifyPropertyChanged
    {
        private RetailSalesInvoicesViewModel _viewModel;

        public RetailSalesInvoicesArticlesData(RetailSalesInvoicesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private ItemMstData product = new ItemMstData();
        private ItemMstData article = new ItemMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData productBrand = new CommonMstData();
        private CommonMstData productCategory = new CommonMstData();
        private CommonMstData productSubCategory = new CommonMstData();
        private CommonMstData productType = new CommonMstData();
        private CommonMstData productSubType = new CommonMstData();
        private CommonMstData productStyle = new CommonMstData();
        private CommonMstData productVariant = new CommonMstData();
        private string barcode = string.Empty;
        private string barcodeImage = string.Empty;
        private string imagePath = string.Empty;
        private string description = string.Empty;
        private string hSN = string.Empty;
        private string styleNo = string.Empty;
        private string partNo = string.Empty;
        private string partNo2 = string.Empty;
        private byte[] image = null;
        private decimal qty;
        private decimal availableQty;
        private decimal balance;
        private decimal returnBalance;
        private decimal rate;
        private decimal purchaseRate;
        private decimal mRP;
        private decimal incRate;
        private decimal margin;
        private decimal addlCommissionRate;
        private decimal gross;
        private decimal discRate;
        private decimal disc;
        private decimal gMD;
        private decimal assVal;
        private decimal vATRate;
        private decimal vAT;
        private decimal cSTRate;
        private decimal cST;
        private decimal net;

        public ItemMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        public ItemMstData Article { get { return article; } set { article = value; FirePropertyChanged("Article"); } }
        public CommonMstData Unit { get { return unit; } set { unit = value; FirePropertyChanged("Unit"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }
        public CommonMstData Color { get { return color; } set { color = value; FirePropertyChanged("Color"); } }
        public CommonMstData Size { get { return size; } set { size = value; FirePropertyChanged("Size"); } }
        public CommonMstData ProductBrand { get { return productBrand; } set { productBrand = value; FirePropertyChanged("ProductBrand"); } }
        public CommonMstData ProductCategory { get { return productCategory; } set { productCategory = value; FirePropertyChanged("ProductCategory"); } }
        public CommonMstData ProductSubCategory { get { return productSubCategory; } set { productSubCategory = value; FirePropertyChanged("ProductSubCategory"); } }
        public CommonMstData ProductType { get { return productType; } set { productType = value; FirePropertyChanged("ProductType"); } }
        public CommonMstData ProductSubType { get { return productSubType; } set { productSubType = value; FirePropertyChanged("ProductSubType"); } }
        public CommonMstData ProductStyle { get { return productStyle; } set { productStyle = value; FirePropertyChanged("ProductStyle"); } }
        public CommonMstData ProductVariant { get { return productVariant; } set { productVariant = value; FirePropertyChanged("ProductVariant"); } }
        public string Barcode { get { return barcode; } set { barcode = value; FirePropertyChanged("Barcode"); } }
        public string BarcodeImage { get { return barcodeImage; } set { barcodeImage = value; FirePropertyChanged("BarcodeImage"); } }
        public string ImagePath { get { return imagePath; } set { imagePath = value; FirePropertyChanged("ImagePath"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }
        public string HSN { get { return hSN; } set { hSN = value; FirePropertyChanged("HSN"); } }
        public string StyleNo { get { return styleNo; } set { styleNo = value; FirePropertyChanged("StyleNo"); } }
        public string PartNo { get { return partNo; } set { partNo = value; FirePropertyChanged("PartNo"); } }
        public string PartNo2 { get { return partNo2; } set { partNo2 = value; FirePropertyChanged("PartNo2"); } }
        public byte[] Image { get { return image; } set { image = value; FirePropertyChanged("Image"); } }
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        public decimal AvailableQty { get { return availableQty; } set { availableQty = value; FirePropertyChanged("AvailableQty"); } }
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public decimal ReturnBalance { get { return returnBalance; } set { returnBalance = value; FirePropertyChanged("ReturnBalance"); } }
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }
        public decimal PurchaseRate { get { return purchaseRate; } set { purchaseRate = value; FirePropertyChanged("PurchaseRate"); } }
        public decimal MRP { get { return mRP; } set { mRP = value; FirePropertyChanged("MRP"); } }
        public decimal IncRate { get { return incRate; } set { incRate = value; FirePropertyChanged("IncRate"); } }
        public decimal Margin { get { return margin; } set { margin = value; FirePropertyChanged("Margin"); } }
        public decimal AddlCommissionRate { get { return addlCommissionRate; } set { addlCommissionRate = value; FirePropertyChanged("AddlCommissionRate"); } }
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal GMD { get { return gMD; } set { gMD = value; FirePropertyChanged("GMD"); } }
        public decimal AssVal { get { return assVal; } set { assVal = value; FirePropertyChanged("AssVal"); } }
        public decimal VATRate { get { return vATRate; } set { vATRate = value; FirePropertyChanged("VATRate"); } }
        public decimal VAT { get { return vAT; } set { vAT = value; FirePropertyChanged("VAT"); } }
        public decimal CSTRate { get { return cSTRate; } set { cSTRate = value; FirePropertyChanged("CSTRate"); } }
        public decimal CST { get { return cST; } set { cST = value; FirePropertyChanged("CST"); } }
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }

        /// <summary>
        /// VAT and CST rates of the article for the header's tax class on the invoice date (BodyRatesHelper).
        /// </summary>
        public void SetTaxRates()
        {
            Helpers.BodyTaxRates t = Helpers.BodyRatesHelper.GetTaxRates(new MasterPropertiesHelper(), Product.BaseData, _viewModel._headerData.TaxClass, _viewModel._headerData.Date, GMD, Qty);
            VATRate = t.VATRate;
            CSTRate = t.CSTRate;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
