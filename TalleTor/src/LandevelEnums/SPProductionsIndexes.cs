namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The production procedures' request indexes, passed as the TransType of a pendings call;
    /// numbered from 1.
    /// </summary>
    public enum SPProductionsIndexes
    {
        GetScrapProductsData = 1
    }
}
