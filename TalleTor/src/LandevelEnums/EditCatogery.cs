namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Edit categories of a voucher column or screen; the code stores and compares the member's name.
    /// </summary>
    public enum EditCatogery
    {
        Add = 1,
        AllEditing = 2,
        Both = 3,
        Button = 4,
        Cash = 5,
        Common = 6,
        DisplayTextOnly = 7,
        Edit = 8,
        EditAlways = 9,
        EditVoucher = 10,
        Editable = 11,
        Financial = 12,
        FinancialEditing = 13,
        HEADER = 14,
        InvEditing = 15,
        Inventory = 16,
        InventoryAndFinancial = 17,
        InventoryFinancial = 18,
        Invoice = 19,
        Modify = 20,
        Mst = 21,
        MstType = 22,
        MustEnterContinuity = 23,
        None = 24,
        Normal = 25,
        NotEditable = 26,
        O = 27,
        ReadOnly = 28,
        Readonly = 29,
        Zero = 30,
        mProduct = 31,
        mQty = 32,
        mRate = 33,
        without = 34
    }
}
