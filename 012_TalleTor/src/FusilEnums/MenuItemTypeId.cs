namespace TalleTor.FusilEnums
{
    /// <summary>
    /// Menu item types, as the MenuItemTypeId of a menu row holds them (0 is a plain item under a
    /// menu). 1, 2 and 3 are the masters, transactions and reports (UserStartUpScreen, HideMenuUC),
    /// 9 the user-designed reports; these four are the container types that the login keeps in the
    /// session's menu data list (the same four that RalbeFen's MenuItemHelper keeps).
    /// </summary>
    public enum MenuItemTypeId
    {
        mniMasterMenu = 1,
        mniMenu = 2,
        Transaction = 2,
        mniModuleMenu = 3,
        Reports = 3,
        Settings = 4,
        Utilities = 5,
        mniToolsMenu = 9
    }
}
