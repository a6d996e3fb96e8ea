namespace WelvoNo.Transactions
{
    /// <summary>
    /// A flag stored or compared as a number: 0 for false, 1 for true.
    /// </summary>
    public enum BoolEnum
    {
        False = 0,
        True = 1
    }

    /// <summary>
    /// The printVariation that the transaction print process takes: 1 prints, 2 reprints.
    /// </summary>
    public enum RePrintorPrint
    {
        Print = 1,
        Reprint = 2
    }

    /// <summary>
    /// Sub-module names of a menu entry (FusilMenuItemData.SubModule), compared by name.
    /// </summary>
    public enum FSubModules
    {
        Inventory,
        Purchase,
        Sales
    }

    /// <summary>
    /// The product's IsSerialNoProduct value for roll (than) products: the ThanBarcodeProduct id of
    /// PrivoLia.BarcodeTypeId.
    /// </summary>
    public enum IsSerialNoPropertyTypes
    {
        Thans = 13
    }

    /// <summary>
    /// The barcode rate set-up of a product (BarcodeRateMangeType). The code gives no ids: they are
    /// numbered in order from 1 and may not match stored ids.
    /// </summary>
    public enum FHaveBarcodeRateSetUP
    {
        SameRateWithMRPAndEAN = 1,
        SameRateWithMRPandCalculateEAN,
        MRPDiffForEachSize,
        MRPSizeDiffWithSameRetailerClrDiff
    }

    /// <summary>
    /// The side a payment tab posts to (purchase ledger for debit, sales ledger for credit). The code
    /// gives no ids: they are numbered in order from 1.
    /// </summary>
    public enum DebitCredit
    {
        Debit = 1,
        Credit
    }

    /// <summary>
    /// Scheme types of the garment schemes: the NormalQtyScheme id of SchemeOffersTypes, the only
    /// type the scheme code handles.
    /// </summary>
    public enum SchemeTypes
    {
        NormalQuantityScheme = 1
    }

    /// <summary>
    /// Tab ids of a transaction's rows: 0 is the main transaction grid, as the purchase screens
    /// compare it.
    /// </summary>
    public enum AdjustmentTabIds
    {
        Transaction = 0
    }
}
