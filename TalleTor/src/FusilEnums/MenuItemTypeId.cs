namespace TalleTor.FusilEnums
{
    /// <summary>
    /// Menu item types, as the MenuItemTypeId of a menu row holds them (0 is a plain item under a
    /// menu). 1, 2 and 3 are the masters, transactions and reports (UserStartUpScreen, HideMenuUC),
    /// 9 the user-designed reports; these four are the container types that the login keeps in the
    /// session's menu data list (the same four that RalbeFen's MenuItemHelper keeps). The set-up
    /// menu rows (025's DefaultValuesInsertion.MenuNewInsertionScript) give the items under Settings type 98 and those
    /// under Tools type 99.
    /// </summary>
    public enum MenuItemTypeId
    {
        mniMasterMenu = 1,
        mniMenu = 2,
        Transaction = 2,
        mniModuleMenu = 3,
        Reports = 3,
        Settings = 98,
        Utilities = 99,
        mniToolsMenu = 9
    }
}
