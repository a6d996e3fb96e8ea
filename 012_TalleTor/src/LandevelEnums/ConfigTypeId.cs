namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Configuration types that a configuration row is stored under (the code sends a member's
    /// integer value); values that the code states are kept, the others are numbered from 1.
    /// </summary>
    public enum ConfigTypeId
    {
        Button = 1,
        ButtonHidden = 2,
        DetailHidden = 3,
        DetailVisible = 4,
        Detail_OnlyReadOnly = 5,
        Detail_OnlyVisible = 6,
        HeaderHidden = 7,
        Header_OnlyReadOnly = 8,
        Header_OnlyRequired = 9,
        Header_OnlyVisible = 10
    }
}
