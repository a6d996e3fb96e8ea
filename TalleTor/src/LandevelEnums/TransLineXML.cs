namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of the voucher line XML (the member's name is read).
    /// </summary>
    public enum TransLineXML
    {
        Status = 1,
        StudentId = 2
    }
}
