/*
 * Implicitly numbered, so Input is 0, Output is 1 and None is 2.
 */
namespace TalleTor.LandevelEnums
{
    public enum InventoryType
    {
        Input,
        Output,
        None
    }
}
