namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Menu item types (LandevelMenuItemData.MenuItemTypeId), with the values that the menu code
    /// compares: 0 a parent menu item, 2 transactions, 3 reports, 9 the items a user saved (user
    /// transactions and reports).
    /// </summary>
    public enum MenuItemType
    {
        ParentMenuItem_ChildMenuItems = 0,
        Transactions = 2,
        Report = 3,
        User = 9
    }
}
