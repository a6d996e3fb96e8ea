namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Menu item type of a user-designed report's menu item: 9, the type that the report screens
    /// look for beside the reports (3).
    /// </summary>
    public enum MenuItemTypeName
    {
        FormLink = 9
    }
}
