namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element and attribute names of the report request XML (the member names are those names;
    /// ToString() gives the name); only the members the code names, numbered from 1.
    /// </summary>
    public enum TagNames
    {
        ReportData = 1,
        Options,
        MenuItemId,
        BranchId,
        AccountId,
        ProductId
    }
}
