using System.ComponentModel;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// One row of the stock ledger reports.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class StockLedgerData : INotifyPropertyChanged
    {
        private decimal balanceQty = decimal.Zero;
        private string balanceQtyStr = string.Empty;
        private string baseUnit = string.Empty;
        private string branch = string.Empty;
        private string branchZone = string.Empty;
        private string brand = string.Empty;
        private string category = string.Empty;
        private string color = string.Empty;
        private string consignmentNo = string.Empty;
        private string costCentre = string.Empty;
        private string date = string.Empty;
        private string fromDateAsyyyyMMdd = string.Empty;
        private CommonMstData hBrand = new CommonMstData();
        private CommonMstData hCategory = new CommonMstData();
        private CommonMstData hColor = new CommonMstData();
        private CommonMstData hSize = new CommonMstData();
        private CommonMstData hSubCategory = new CommonMstData();
        private bool isBold = false;
        private decimal issuedQty = decimal.Zero;
        private string issuedQtyStr = string.Empty;
        private decimal issuedValue = decimal.Zero;
        private string issuedValueStr = string.Empty;
        private string location = string.Empty;
        private int menuItemId = 0;
        private string narration1 = string.Empty;
        private string narration2 = string.Empty;
        private decimal openingQty = decimal.Zero;
        private string openingQtyStr = string.Empty;
        private string partNo2 = string.Empty;
        private string party = string.Empty;
        private CommonMstData product = new CommonMstData();
        private string productCode = string.Empty;
        private string productDescription = string.Empty;
        private string productHSN = string.Empty;
        private long productId = 0;
        private int rBBranch;
        private int rBLocation;
        private int rBStorageBin;
        private string rMA = string.Empty;
        private int rNo = 0;
        private decimal receivedQty = decimal.Zero;
        private string receivedQtyStr = string.Empty;
        private decimal receivedValue = decimal.Zero;
        private string receivedValueStr = string.Empty;
        private string refBillNo = string.Empty;
        private string size = string.Empty;
        private string storageBin = string.Empty;
        private long storageBinId = 0;
        private string subCategory = string.Empty;
        private string time = string.Empty;
        private string toDateAsyyyyMMdd = string.Empty;
        private decimal totalQty = decimal.Zero;
        private string totalQtyStr = string.Empty;
        private string userName = string.Empty;
        private string vN = string.Empty;
        private string vS = string.Empty;
        private string voucherNo = string.Empty;
        private string voucherType = string.Empty;

        public decimal BalanceQty
        {
            get { return balanceQty; }
            set { balanceQty = value; FirePropertyChanged("BalanceQty"); }
        }

        public string BalanceQtyStr
        {
            get { return balanceQtyStr; }
            set { balanceQtyStr = value; FirePropertyChanged("BalanceQtyStr"); }
        }

        public string BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; FirePropertyChanged("BaseUnit"); }
        }

        public string Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; FirePropertyChanged("BranchZone"); }
        }

        public string Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
        }

        public string Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }

        public string Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }

        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; FirePropertyChanged("CostCentre"); }
        }

        public string Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public string FromDateAsyyyyMMdd
        {
            get { return fromDateAsyyyyMMdd; }
            set { fromDateAsyyyyMMdd = value; FirePropertyChanged("FromDateAsyyyyMMdd"); }
        }

        public CommonMstData HBrand
        {
            get { return hBrand; }
            set { hBrand = value; FirePropertyChanged("HBrand"); }
        }

        public CommonMstData HCategory
        {
            get { return hCategory; }
            set { hCategory = value; FirePropertyChanged("HCategory"); }
        }

        public CommonMstData HColor
        {
            get { return hColor; }
            set { hColor = value; FirePropertyChanged("HColor"); }
        }

        public CommonMstData HSize
        {
            get { return hSize; }
            set { hSize = value; FirePropertyChanged("HSize"); }
        }

        public CommonMstData HSubCategory
        {
            get { return hSubCategory; }
            set { hSubCategory = value; FirePropertyChanged("HSubCategory"); }
        }

        public bool IsBold
        {
            get { return isBold; }
            set { isBold = value; FirePropertyChanged("IsBold"); }
        }

        public decimal IssuedQty
        {
            get { return issuedQty; }
            set { issuedQty = value; FirePropertyChanged("IssuedQty"); }
        }

        public string IssuedQtyStr
        {
            get { return issuedQtyStr; }
            set { issuedQtyStr = value; FirePropertyChanged("IssuedQtyStr"); }
        }

        public decimal IssuedValue
        {
            get { return issuedValue; }
            set { issuedValue = value; FirePropertyChanged("IssuedValue"); }
        }

        public string IssuedValueStr
        {
            get { return issuedValueStr; }
            set { issuedValueStr = value; FirePropertyChanged("IssuedValueStr"); }
        }

        public string Location
        {
            get { return location; }
            set { location = value; FirePropertyChanged("Location"); }
        }

        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; FirePropertyChanged("MenuItemId"); }
        }

        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; FirePropertyChanged("Narration1"); }
        }

        public string Narration2
        {
            get { return narration2; }
            set { narration2 = value; FirePropertyChanged("Narration2"); }
        }

        public decimal OpeningQty
        {
            get { return openingQty; }
            set { openingQty = value; FirePropertyChanged("OpeningQty"); }
        }

        public string OpeningQtyStr
        {
            get { return openingQtyStr; }
            set { openingQtyStr = value; FirePropertyChanged("OpeningQtyStr"); }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }

        public string Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; FirePropertyChanged("ProductCode"); }
        }

        public string ProductDescription
        {
            get { return productDescription; }
            set { productDescription = value; FirePropertyChanged("ProductDescription"); }
        }

        public string ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; FirePropertyChanged("ProductHSN"); }
        }

        public long ProductId
        {
            get { return productId; }
            set { productId = value; FirePropertyChanged("ProductId"); }
        }

        public int RBBranch
        {
            get { return rBBranch; }
            set { rBBranch = value; FirePropertyChanged("RBBranch"); }
        }

        public int RBLocation
        {
            get { return rBLocation; }
            set { rBLocation = value; FirePropertyChanged("RBLocation"); }
        }

        public int RBStorageBin
        {
            get { return rBStorageBin; }
            set { rBStorageBin = value; FirePropertyChanged("RBStorageBin"); }
        }

        public string RMA
        {
            get { return rMA; }
            set { rMA = value; FirePropertyChanged("RMA"); }
        }

        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanged("RNo"); }
        }

        public decimal ReceivedQty
        {
            get { return receivedQty; }
            set { receivedQty = value; FirePropertyChanged("ReceivedQty"); }
        }

        public string ReceivedQtyStr
        {
            get { return receivedQtyStr; }
            set { receivedQtyStr = value; FirePropertyChanged("ReceivedQtyStr"); }
        }

        public decimal ReceivedValue
        {
            get { return receivedValue; }
            set { receivedValue = value; FirePropertyChanged("ReceivedValue"); }
        }

        public string ReceivedValueStr
        {
            get { return receivedValueStr; }
            set { receivedValueStr = value; FirePropertyChanged("ReceivedValueStr"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public string Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        public string StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanged("StorageBin"); }
        }

        public long StorageBinId
        {
            get { return storageBinId; }
            set { storageBinId = value; FirePropertyChanged("StorageBinId"); }
        }

        public string SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }

        public string Time
        {
            get { return time; }
            set { time = value; FirePropertyChanged("Time"); }
        }

        public string ToDateAsyyyyMMdd
        {
            get { return toDateAsyyyyMMdd; }
            set { toDateAsyyyyMMdd = value; FirePropertyChanged("ToDateAsyyyyMMdd"); }
        }

        public decimal TotalQty
        {
            get { return totalQty; }
            set { totalQty = value; FirePropertyChanged("TotalQty"); }
        }

        public string TotalQtyStr
        {
            get { return totalQtyStr; }
            set { totalQtyStr = value; FirePropertyChanged("TotalQtyStr"); }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; FirePropertyChanged("UserName"); }
        }

        public string VN
        {
            get { return vN; }
            set { vN = value; FirePropertyChanged("VN"); }
        }

        public string VS
        {
            get { return vS; }
            set { vS = value; FirePropertyChanged("VS"); }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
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
