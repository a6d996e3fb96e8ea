namespace TalleTor.FusilEnums
{
    /// <summary>
    /// Button captions that a dialog hands to CustomWindow by name.
    /// </summary>
    public enum ButtonNames
    {
        Ok
    }
}
