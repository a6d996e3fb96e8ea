namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element names of the header part of a transaction configuration XML (the member name is
    /// the element name).
    /// </summary>
    public enum HeaderXMLColumns
    {
        EmailConfiguration
    }
}
