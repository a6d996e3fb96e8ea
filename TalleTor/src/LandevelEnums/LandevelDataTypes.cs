/*
 * Defines twenty-seven named integer constants, from String at 0 to TextWithoutEnter at 26.
 */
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
        ComboGroup,
        CommonMstData,
        CommonMstGroupData,
        DateTime,
        Decimal,
        Double,
        /// <summary>
        /// Int (2), Int32 (16), Int64 (17) and Integer (18) are separate values, so a check for one
        /// matches none of the others.
        /// </summary>
        Int32,
        Int64,
        Integer,
        List,
        Long,
        MST,
        Master,
        ParentData,
        Quantity,
        Table,
        TextWithoutEnter
    }
}
