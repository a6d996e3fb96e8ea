namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Configuration types that a configuration row is stored under (the code sends a member's
    /// integer value); values that the code states are kept, the others are numbered from 1.
    /// </summary>
    public enum ConfigType
    {
        BackColorForGrid = 1,
        Bank = 2,
        CONDITIONAL = 3,
        Commission = 4,
        DefaultDate = 5,
        Formula = 6,
        GENERATE = 7,
        MAIN = 8,
        Row = 9,
        SQL = 10
    }
}
