namespace TalleTor.FusilEnums
{
    /// <summary>
    /// A flag kept as an int (0 or 1), as YesNo.
    /// </summary>
    public enum FusilBooleanType
    {
        False = 0,
        True = 1
    }
}
