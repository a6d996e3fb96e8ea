namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Master type groups (MstTypeGroup) of transaction columns that list an enum instead of
    /// masters; InstrumentType is FMstTypeId.InstrumentType.
    /// </summary>
    public enum FTranstypeGroup
    {
        InstrumentType = 902,
        SlotType
    }
}
