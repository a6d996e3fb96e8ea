namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Menu item type id sent to the user rights query; transactions are menu item type 2, as the
    /// menu code compares MenuItemTypeId.
    /// </summary>
    public enum MstMenuItemType
    {
        AnyTransaction = 2
    }
}
