namespace GarlaRex.Helpers
{
    /// <summary>
    /// Numbers that the purchase screens hand to their sub windows as the transaction type
    /// (charges and deductions, payments, the other tabs' columns): 1 is purchase, as the other
    /// purchase screens pass it, 2 sales.
    /// </summary>
    public static class FInfinityEnums
    {
        public enum TransMode
        {
            NewMode = 1,
        }

        public enum SubWindowFunctionality
        {
            DesignOnly = 1,
        }
    }
}
