namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element names of a TMS base master's save and load XML (the member names are those names;
    /// ToString() gives the element name); numbered in order from 1.
    /// </summary>
    public enum DataTables
    {
        Mst = 1,
        MstData,
        Address
    }

    /// <summary>
    /// The parts of a master's screen configuration, by the element names the configuration
    /// holds (header fields and tabs); numbered in order from 1.
    /// </summary>
    public enum MasterConfigurationHeaders
    {
        Header = 1,
        Tabs
    }

    /// <summary>
    /// The sections of a custom window's saved configuration, by element name; only the member
    /// the code names, numbered from 1.
    /// </summary>
    public enum TransactionMainDataType
    {
        Header = 1
    }

    /// <summary>
    /// Element names of a master's save XML in the admission type screen (ToString() gives the
    /// element name); numbered in order from 1.
    /// </summary>
    public enum MasterXEle
    {
        Mst = 1,
        MstData
    }

    /// <summary>
    /// The sections of a master's screen configuration, by element name; numbered from 1.
    /// </summary>
    public enum MasterSettings
    {
        Header = 1,
        Body,
        Tabs
    }

    /// <summary>
    /// The captions of a question's two buttons (ToString() gives the caption); numbered from 1.
    /// </summary>
    public enum MsgBtnCaption
    {
        Yes = 1,
        No
    }

    /// <summary>
    /// The child element of an admission type that lists its required documents; numbered from 1.
    /// </summary>
    public enum AdmissionTypesXEle
    {
        DocumentType = 1
    }

    /// <summary>
    /// The attribute names of an admission type's required document; numbered from 1.
    /// </summary>
    public enum AdmissionTypeDocumentTypeDataXAtt
    {
        DocumentTypeId = 1,
        Details
    }
}
