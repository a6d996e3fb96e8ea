namespace TalleTor.FusilEnums
{
    /// <summary>
    /// Element and attribute names of the common report request XML (the member names are those
    /// names; ToString() gives the name); only the members the code names, numbered from 1.
    /// </summary>
    public enum CommonXml
    {
        Trans = 1,
        ReportData,
        Options,
        MenuItemId,
        TeacherId
    }
}
