namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Database modes of the session (LoginUserSession._dataBaseMode holds the member name).
    /// </summary>
    public enum EConfiguration_Mode
    {
        Online,
        Offline
    }
}
