namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Values of a user right of a menu item (CanView, CanSave, ...): 1 when the right is given.
    /// </summary>
    public enum UserRightsMenuItemLevelId
    {
        IsAvailable = 1
    }
}
