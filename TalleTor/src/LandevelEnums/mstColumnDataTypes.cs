namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Data type ids of the member that a multi-text column is bound to (BndMemDataTypeId); Unknown
    /// is 0, so an unset id reads as Unknown.
    /// </summary>
    public enum mstColumnDataTypes
    {
        Unknown = 0,
        varchar,
        int32,
        int64,
        decimaltwo,
        decimalthree
    }
}
