namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Languages whose translation file the program reads (a language id); numbered from 1.
    /// </summary>
    public enum ApplicationLanguages
    {
        Hindhi = 1,
        Telugu,
        Arabic
    }
}
