namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Values are positional from zero, so order matters wherever the number is stored.
    /// </summary>
    public enum FDataTypes
    {
        Date,
        Label,
        Button,
        Rate,
        Decimal,
        Int,
        Qty,
        Amount,
        String,
        ComboString,
        Combo,
        CustomCombo,
        CheckBox,
        ComboCheckBox,
        Object,
        ValidationColumn,
        WarningColumn
    }
}
