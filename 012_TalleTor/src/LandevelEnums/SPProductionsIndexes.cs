namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The production procedures' request indexes, passed as the TransType of a pendings call. The
    /// first commit names only the scrap products request and shows no value: numbered from 1.
    /// </summary>
    public enum SPProductionsIndexes
    {
        GetScrapProductsData = 1
    }
}
