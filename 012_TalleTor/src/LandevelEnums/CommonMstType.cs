namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Kind of masters that a search column lists (its TypeId; 0 is a plain text box); numbered
    /// from 1.
    /// </summary>
    public enum CommonMstType
    {
        Accounts = 1,
        Parties,
        NonParties_Accounts,
        Tax_Accounts
    }
}
