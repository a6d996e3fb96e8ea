namespace ZendaVan.VEFD
{
    /// <summary>
    /// The kind of electronic signature device whose data a dbo.ESDMetaData row holds (stored as
    /// its number).
    /// </summary>
    public enum ESDMetaDataCategory
    {
        VEFD
    }

    /// <summary>
    /// Whether a dbo.ESDMetaData row holds the request sent to the device or its response (stored
    /// as its number).
    /// </summary>
    public enum ESDMetaDataType
    {
        ReqData,
        ResData
    }
}
