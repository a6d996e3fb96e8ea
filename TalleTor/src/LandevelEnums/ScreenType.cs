namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The screen a text editor is opened for; its name is the editor's caption. The code names
    /// one member, numbered from 1.
    /// </summary>
    public enum ScreenType
    {
        PNR = 1
    }
}
