namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Implicit values from zero make OnlineMode the default.
    /// </summary>
    public enum IntegrationMode
    {
        OnlineMode,
        OfflineMode,
        SemiOfflineMode,
        // Members the code uses that the first commit does not declare.
        imSemiOfflineMode,
        imOnlineMode
    }
}
