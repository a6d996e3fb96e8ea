namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Date format of the dates written to the database (as the other importers write them).
    /// </summary>
    public static class GlobalDateFormat
    {
        public const string _yyyyMMdd = "yyyy-MM-dd";
    }
}
