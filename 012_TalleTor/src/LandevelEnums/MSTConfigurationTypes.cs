namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Configuration types (ConfigTypeId) of a master screen's header element; numbered from 1.
    /// </summary>
    public enum MSTConfigurationTypes
    {
        MSTVisible = 1,
        MSTReadOnly,
        APPVisible
    }
}
