namespace TalvaTec.Transactions
{
    /// <summary>
    /// Header column names of the jewellery sales invoice, read through ToString() as the other
    /// column-name enums are.
    /// </summary>
    public enum HCols
    {
        TransNo,
        TransDate,
        BinCMId,
        CB,
        SManId,
        BillValue,
        Cash,
        ByCardValue,
        ByUPI,
        GCNvalue,
        AdvanceUsed,
        Refund
    }

    /// <summary>
    /// Body column names of the jewellery sales invoice, read through ToString().
    /// </summary>
    public enum BCols
    {
        SlNo,
        Product,
        ProductBarcode,
        BarcodeIds,
        ComboId,
        ComboRNo,
        PendingRNo,
        AgainestTransId
    }

    /// <summary>
    /// View settings (voucher series) of the jewellery screens, read through ToString().
    /// </summary>
    public enum TransViewSettings
    {
        SO
    }

    /// <summary>
    /// Master type group of the metal types, numbered from 1 (the value may not match the
    /// database).
    /// </summary>
    public enum JwlMstTypeGroups
    {
        JwlMetalType = 1
    }

    /// <summary>
    /// Captions of the grid context menu items, as the designs create them
    /// (new CustomMenuItem(..., "Delete")).
    /// </summary>
    public static class FMenuOptions
    {
        public const string Delete = "Delete";
        public const string Modify = "Modify";
    }

    /// <summary>
    /// Print variation of the old-gold receipt. LandevelTransPrintProcess reads 1 as a print and
    /// 2 as a reprint; this layout takes the next number.
    /// </summary>
    public enum LandevelPrintType
    {
        OldGoldReceipt = 3
    }
}
