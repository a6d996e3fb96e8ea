namespace TalleTor.DataModel
{
    /// <summary>
    /// Settings of one column of a master screen that GarlaRex's FIMasters code reads: the same
    /// settings that TransColumnPropertiesData holds for voucher columns (name, caption, data type,
    /// dependencies, formula, inbound formula, which MstDynamicData evaluates when a value is
    /// assigned).
    /// </summary>
    public class FMstColumnPropertiesData : TransColumnPropertiesData
    {
    }
}
