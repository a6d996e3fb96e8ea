namespace TalleTor.LandevelEnums
{
    /// <summary>The barcode kind of a voucher row (IsUnique 1: one serial barcode per unit).</summary>
    public enum LandevelBarcodeVType
    {
        Serial = 1
    }
}
