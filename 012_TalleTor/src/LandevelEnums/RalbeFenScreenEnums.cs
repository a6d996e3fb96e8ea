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
}
