namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Configuration types (ConfigTypeId) of a master screen's header element, shown when IsHidden
    /// is 0. The numeric copy of the rule (ConfigurationHelper.ReportEmailAndScreenConfig) makes 6 visible
    /// and enabled and 7 visible; 5 is the remaining type that ConfigurationHelper.BodyFieldConfigurationNew shows.
    /// </summary>
    public enum MSTConfigurationTypes
    {
        MSTVisible = 6,
        MSTReadOnly = 7,
        APPVisible = 5
    }
}
