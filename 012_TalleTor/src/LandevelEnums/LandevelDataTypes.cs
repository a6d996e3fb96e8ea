namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Implicit values from zero; reordering changes the stored numbers.
    /// </summary>
    public enum LandevelDataTypes
    {
        String,
        Date,
        Int,
        Qty,
        Amount,
        Rate,
        Combo,
        Cumulative,
        Button,
        CustomReportOption,
        ComboGroup
    }
}
