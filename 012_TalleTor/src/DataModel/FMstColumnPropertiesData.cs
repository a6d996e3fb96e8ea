namespace TalleTor.DataModel
{
    /// <summary>
    /// Settings of one column of a master screen that GarlaRex's FIMasters code reads; here the
    /// inbound formula (its code and parameter names), which MstDynamicData evaluates when a value
    /// is assigned, as TransColumnPropertiesData holds it for voucher columns.
    /// </summary>
    public class FMstColumnPropertiesData
    {
        public string InboundColCode { get; set; }
        public string[] InboundColParameters { get; set; }
    }
}
