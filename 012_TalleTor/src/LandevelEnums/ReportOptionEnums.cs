namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The options a report returns from IReport.ReportOptions (as an int the report windows keep
    /// no use of); the code names one member of each, numbered from 1.
    /// </summary>
    public enum PrintOptions
    {
        Standard = 1
    }

    public enum ReportOptionTypes
    {
        Menu_Only = 1
    }

    public enum ReportInterfaceOptions
    {
        DevExpress = 1
    }
}
