namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The first letter of a transaction column's address (FTabs): H for a header group box
    /// (H0-H9), B for a body tab (B1-B9).
    /// </summary>
    public enum TransAddressType
    {
        H,
        B
    }
}
