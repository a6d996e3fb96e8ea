using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// One detail row of the retail purchase voucher (AB screen): a voucher line with the stock,
    /// barcode and margin fields of the details tab. Setters store the value and raise
    /// PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class RPVDetailsData : RetailPurchaseVouchersBodyData
    {
        private decimal balance = decimal.Zero;
        private long batchId = 0;
        private long cSTAccountId = 0;
        private string hSN = string.Empty;
        private long isSerialNoProduct = 0;
        private string lineInfo = string.Empty;
        private decimal marginAmount = decimal.Zero;
        private decimal netMargin = decimal.Zero;
        private decimal netMarginAmount = decimal.Zero;
        private decimal pendingRaisedQty = decimal.Zero;
        private decimal totalQty = decimal.Zero;
        private int uniqueKey = 0;

        public RPVDetailsData(RetailPurchaseVouchersABViewModel viewModel) : base(viewModel)
        {
        }

        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public long BatchId { get { return batchId; } set { batchId = value; FirePropertyChanged("BatchId"); } }
        public long CSTAccountId { get { return cSTAccountId; } set { cSTAccountId = value; FirePropertyChanged("CSTAccountId"); } }
        public string HSN { get { return hSN; } set { hSN = value; FirePropertyChanged("HSN"); } }
        public long IsSerialNoProduct { get { return isSerialNoProduct; } set { isSerialNoProduct = value; FirePropertyChanged("IsSerialNoProduct"); } }
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; FirePropertyChanged("LineInfo"); } }
        public decimal MarginAmount { get { return marginAmount; } set { marginAmount = value; FirePropertyChanged("MarginAmount"); } }
        public decimal NetMargin { get { return netMargin; } set { netMargin = value; FirePropertyChanged("NetMargin"); } }
        public decimal NetMarginAmount { get { return netMarginAmount; } set { netMarginAmount = value; FirePropertyChanged("NetMarginAmount"); } }
        public decimal PendingRaisedQty { get { return pendingRaisedQty; } set { pendingRaisedQty = value; FirePropertyChanged("PendingRaisedQty"); } }
        public decimal TotalQty { get { return totalQty; } set { totalQty = value; FirePropertyChanged("TotalQty"); } }
        /// <summary>
        /// 1: each unit takes its own barcode; 0: the rows share one barcode.
        /// </summary>
        public int UniqueKey { get { return uniqueKey; } set { uniqueKey = value; FirePropertyChanged("UniqueKey"); } }

        /// <summary>
        /// The balance of the product's first balance row for branch, location and bin; 0 when an
        /// id is not set or no row matches.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, ItemMstData givenProduct)
        {
            if (givenProduct.BaseData.Id <= 0 || storageBinId <= 0 || branchId <= 0 || locationId <= 0)
                return 0;
            var balances = new MasterPropertiesHelper().GetProductMstBalanceDataByGivenId(givenProduct.BaseData.Id);
            var row = balances == null ? null : balances.FirstOrDefault(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId));
            return row != null ? row.Balance : 0;
        }
    }
}
