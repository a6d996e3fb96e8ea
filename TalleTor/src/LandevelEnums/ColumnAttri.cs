namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of a body column element in a transaction configuration XML (the member
    /// name is the attribute name).
    /// </summary>
    public enum ColumnAttri
    {
        ColumnName,
        Caption,
        DesignWidth,
        Width,
        IsHidden,
        IsReadOnly,
        IsRequired,
        RNoPosition
    }
}
