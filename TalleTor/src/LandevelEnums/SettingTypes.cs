namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// A setting's on/off status as the database returns it (Status 1 is on).
    /// </summary>
    public enum SettingTypes
    {
        YES = 1
    }
}
