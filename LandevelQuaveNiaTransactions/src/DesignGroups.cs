namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// The header group boxes of the stock designs: the groups are laid out as plain header groups
    /// (HFD's first argument 0, as the other QuaveNia designs pass).
    /// </summary>
    public static class H
    {
        public const int Hgb00 = 0;
    }

    /// <summary>
    /// The body group of the stock designs: a plain body grid (BFD's first argument 0, as the other
    /// QuaveNia designs pass).
    /// </summary>
    public static class BG
    {
        public const int Bgb0 = 0;
    }
}
