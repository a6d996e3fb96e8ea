namespace PelsaRex.Transactions
{
    /// <summary>
    /// Numbers the DALDEFEN screens compare ids, product types and quantities with.
    /// </summary>
    public static class NumericValues
    {
        public const int Zero = 0;
        public const int One = 1;
    }
}
