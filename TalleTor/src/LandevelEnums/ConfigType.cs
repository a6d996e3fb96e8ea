namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Configuration types that a configuration row is stored under (the code sends a member's
    /// integer value). DefaultDate, BackColorForGrid, Formula and Row, Bank, Commission are the
    /// body columns added hidden, 5, 6 and 7 in the numeric copies of those rules
    /// (TransConfigForMultiDataGrids.BodyUnmatchedDefaults). The others keep their place in order; GENERATE, whose
    /// place 7 is Formula's, takes 15, a number no code compares a ConfigTypeId with.
    /// </summary>
    public enum ConfigType
    {
        BackColorForGrid = 6,
        Bank = 6,
        CONDITIONAL = 3,
        Commission = 7,
        DefaultDate = 5,
        Formula = 7,
        GENERATE = 15,
        MAIN = 8,
        Row = 5,
        SQL = 10
    }
}
