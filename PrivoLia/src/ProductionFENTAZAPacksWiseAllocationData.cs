using System.Collections.Generic;

namespace PrivoLia
{
    /// <summary>
    /// One pack of a sales order allocated to an invoice line ordered pack-wise: the product and
    /// colour, where it is stocked, the sales order it comes from, its quantity and the quantity
    /// allocated, with the sizes inside the pack.
    /// </summary>
    public class ProductionFENTAZAPacksWiseAllocationData
    {
        public CommonMstData Product { get; set; } = new CommonMstData();
        public CommonMstData Color { get; set; } = new CommonMstData();
        public CommonMstData Branch { get; set; } = new CommonMstData();
        public CommonMstData Location { get; set; } = new CommonMstData();
        public CommonMstData StorageBin { get; set; } = new CommonMstData();
        public long SalesOrderTransId { get; set; }
        public string SOVNo { get; set; } = string.Empty;
        public decimal Qty { get; set; }
        public decimal AllocatedQty { get; set; }
        public List<ProductsSizeWiseQtyData> SizesDataSource { get; set; } = new List<ProductsSizeWiseQtyData>();
    }
}
