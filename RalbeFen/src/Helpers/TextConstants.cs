namespace RalbeFen
{
    /// <summary>
    /// Window captions the RalbeFen screens share.
    /// </summary>
    public static class TextConstants
    {
        public const string LoyalityRedumption = "Loyality Redemption";
    }
}
