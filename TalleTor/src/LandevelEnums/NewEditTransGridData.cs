namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The sections of an edited voucher's XML, by element name (the sales invoice's view fill
    /// compares each element's name with these).
    /// </summary>
    public enum NewEditTransGridData
    {
        Header,
        Collection,
        Products,
        Summary
    }
}
