using System.ComponentModel;
using System.Linq;
using PrivoLia.HotelManagementModel;

namespace PrivoLia
{
    /// <summary>
    /// One line of a hotel stock adjustment.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class StockAdjustmentBodyData : INotifyPropertyChanged
    {
        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();

        private HotelStockAdjustmentViewModel _viewModel;

        private decimal balance = decimal.Zero;
        private CommonMstData baseUnit = new CommonMstData();
        private decimal cF = decimal.Zero;
        private CommonMstData color = new CommonMstData();
        private string description = string.Empty;
        private CommonMstData executive = new CommonMstData();
        private CommonMstData grade = new CommonMstData();
        private decimal gross = decimal.Zero;
        private decimal grossInCC = decimal.Zero;
        private string imagePath = string.Empty;
        private string lineInfo = string.Empty;
        private decimal mRP = decimal.Zero;
        private decimal mRPAmount = decimal.Zero;
        private decimal outPutQty = decimal.Zero;
        private CommonMstData product = new CommonMstData();
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productGroup = string.Empty;
        private string productStyle = string.Empty;
        private string productSubCategory = string.Empty;
        private string productSubType = string.Empty;
        private string productType = string.Empty;
        private string productVariant = string.Empty;
        private MstType productsGroupMstType = null;
        private decimal qty = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private int rNo = 0;
        private decimal rate = decimal.Zero;
        private CommonMstData size = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData unit = new CommonMstData();

        public StockAdjustmentBodyData(HotelStockAdjustmentViewModel viewModel)
        {
            _viewModel = viewModel;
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

        public decimal CF
        {
            get { return cF; }
            set { cF = value; FirePropertyChanged("CF"); }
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

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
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

        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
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

        public decimal OutPutQty
        {
            get { return outPutQty; }
            set { outPutQty = value; FirePropertyChanged("OutPutQty"); }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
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

        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        public string ProductStyle
        {
            get { return productStyle; }
            set { productStyle = value; FirePropertyChanged("ProductStyle"); }
        }

        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set { productSubCategory = value; FirePropertyChanged("ProductSubCategory"); }
        }

        public string ProductSubType
        {
            get { return productSubType; }
            set { productSubType = value; FirePropertyChanged("ProductSubType"); }
        }

        public string ProductType
        {
            get { return productType; }
            set { productType = value; FirePropertyChanged("ProductType"); }
        }

        public string ProductVariant
        {
            get { return productVariant; }
            set { productVariant = value; FirePropertyChanged("ProductVariant"); }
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

        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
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
    }
}
