namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Implicit values from zero make RollPrint the default mode.
    /// </summary>
    public enum LandevelPrintMode
    {
        RollPrint,
        LaserPrint,
        DraftPrint1
    }
}
