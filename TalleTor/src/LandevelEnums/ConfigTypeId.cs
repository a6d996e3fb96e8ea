namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Configuration types that a configuration row is stored under (the code sends a member's
    /// integer value). The numbers are those of the numeric copies of the same
    /// rules: 1 and 2 never required and 3 never read-only (TransactionConfiguration.cs), 5, 6 and
    /// 7 the body columns shown when IsHidden is 0 (ConfigurationHelper.BodyFieldConfigurationNew), 6, 7 and 11 the
    /// labels taken from a collapsed panel (TransactionConfiguration.5), 8 required, 9 and 10 the
    /// body columns kept hidden (TransactionConfiguration.3); which name goes with which number is
    /// read off RalbeFen's _TransactionConfiguration, the same code with numbers.
    /// </summary>
    public enum ConfigTypeId
    {
        Button = 9,
        ButtonHidden = 10,
        DetailHidden = 6,
        DetailVisible = 11,
        Detail_OnlyReadOnly = 7,
        Detail_OnlyVisible = 2,
        HeaderHidden = 5,
        Header_OnlyReadOnly = 3,
        Header_OnlyRequired = 8,
        Header_OnlyVisible = 1
    }
}
