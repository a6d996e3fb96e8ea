namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Kind of masters that a search column lists (its TypeId; 0 is a plain text box); the
    /// numbers are the label TypeIds that TransactionConfiguration.3 turns into
    /// the same group lists.
    /// </summary>
    public enum CommonMstType
    {
        Accounts = 1,
        Parties,
        NonParties_Accounts,
        Tax_Accounts
    }
}
