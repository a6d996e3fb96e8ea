namespace TalleTor.FusilEnums
{
    /// <summary>
    /// A flag kept as an int (0 or 1) in the XML and the data classes.
    /// </summary>
    public enum YesNo
    {
        No = 0,
        Yes = 1
    }
}
