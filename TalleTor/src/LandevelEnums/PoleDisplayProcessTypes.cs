namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The pole display's messages, as PoleDisplayHelper numbers them: 1 the greeting that the
    /// point of sale shows when it opens.
    /// </summary>
    public enum PoleDisplayProcessTypes
    {
        ShowDefaultMsg = 1
    }
}
