namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element and attribute names of the transaction XML sent to the database (the member's name is written).
    /// </summary>
    public enum Trans
    {
        Trans,
        TransData,
        TableNoId,
        BillNo,
        Data
    }
}
