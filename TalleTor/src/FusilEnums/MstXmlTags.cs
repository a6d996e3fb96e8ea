namespace TalleTor.FusilEnums
{
    /// <summary>
    /// Element names of the master XML sent to the database (root and row elements).
    /// </summary>
    public enum MstXmlTags
    {
        Mst,
        MstData,
        RoomType,
        RoomTypeData,
        RoomData
    }
}
