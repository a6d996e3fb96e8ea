namespace TalleTor.FusilEnums
{
    /// <summary>
    /// Element and attribute names of the XML that is sent to the database (the member's name is written).
    /// </summary>
    public enum InputKeys
    {
        AmountDecimalPlaces = 1,
        AmountFormat = 2,
        CloudData = 3,
        DatabaseName = 4,
        DateFormat = 5,
        InstanceName = 6,
        IntegrationMode = 7,
        MenuItemId = 8,
        OptionName = 9,
        Password = 10,
        Preferences = 11,
        PreferencesData = 12,
        QtyDecimalPlaces = 13,
        RateDecimalPlaces = 14,
        TransId = 15,
        UserId = 16
    }
}
