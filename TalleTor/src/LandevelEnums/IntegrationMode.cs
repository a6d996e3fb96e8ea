/*
 * Implicitly numbered from OnlineMode = 0 up to imOnlineMode = 4.
 */
namespace TalleTor.LandevelEnums
{
    public enum IntegrationMode
    {
        OnlineMode,
        OfflineMode,
        SemiOfflineMode,
        imSemiOfflineMode,
        imOnlineMode
    }
}
