namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Implicit values start at zero with LostFocus; append rather than insert.
    /// </summary>
    public enum FEventTypes
    {
        LostFocus,
        RowAdd,
        CarryForwardHeaderValueToBody,
        Checked,
        // Members the code uses that the first commit does not declare.
        sa,
        ba,
        None,
        CarryForwardHeaderToBody
    }
}
