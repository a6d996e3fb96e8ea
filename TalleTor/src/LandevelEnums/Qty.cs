namespace TalleTor.LandevelEnums
{
    /// <summary>The row-adding flag of the body edit window (AddNewRowInModify 1: the edited quantity goes to a new row).</summary>
    public enum Qty
    {
        One = 1
    }
}
