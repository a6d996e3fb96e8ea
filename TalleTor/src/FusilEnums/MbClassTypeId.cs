namespace TalleTor.FusilEnums
{
    /// <summary>
    /// The master class type ids the configuration labels of the jewellery sales order take; the
    /// values are those the other screens give the same labels (branch 7, location 8, storage bin
    /// 9, round-off 10, party 5, loyalty and old gold account 1).
    /// </summary>
    public enum MbClassTypeId
    {
        Accounts = 1,
        Parties = 5,
        Branches = 7,
        SubBranches = 8,
        StorageBins = 9,
        Roundoff = 10
    }
}
