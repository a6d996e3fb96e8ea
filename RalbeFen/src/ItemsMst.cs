using GarlaRex.ControlFactory;
using RalbeFen.Masters;

namespace RalbeFen
{
    /// <summary>
    /// The item master that the supermarket point of sale and purchase voucher open from their
    /// item master button: the product window (ProductCreationUC) in its own window, shown by the
    /// constructor. The number the callers pass (1) is not told apart.
    /// </summary>
    public class ItemsMst
    {
        public ItemsMst(int typeId)
        {
            new CustomWindow(new ProductCreationUC(null), string.Empty, "Close", "Items Master").ShowDialog();
        }
    }
}
