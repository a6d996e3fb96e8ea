namespace TalleTor.LandevelEnums
{
    /// <summary>The manual-barcode flag of a voucher row (ManualBarcode 1: the barcode is typed in).</summary>
    public enum ManualBarcodeGValue
    {
        N = 0,
        Y = 1
    }
}
