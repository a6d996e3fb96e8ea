namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Where a stock transfer takes the rate of a barcode line from; the header's
    /// GetBarcodePurchaseRate holds 1 when the rates come from the barcodes.
    /// </summary>
    public enum GetBarcodePurchaseRate
    {
        TakeFromBarcodes = 1
    }
}
