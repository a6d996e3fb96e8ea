
namespace PrivoLia
{
    /// <summary>
    /// The quantity of one product that a voucher moves in one storage bin, location and branch
    /// (positive in, negative out), as the view models' GetInventory...ProductQtyList methods
    /// build it from their body rows.
    /// </summary>
    public class ProductBalancesData
    {
        public ItemMstData Product { get; set; } = new ItemMstData();
        public PartyMstData Branch { get; set; } = new PartyMstData();
        public CommonMstData Location { get; set; } = new CommonMstData();
        public CommonMstData StorageBin { get; set; } = new CommonMstData();
        public decimal Qty { get; set; }
    }
}
