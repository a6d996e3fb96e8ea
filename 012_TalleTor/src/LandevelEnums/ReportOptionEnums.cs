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

    public enum ReportCategory
    {
        ShowListAndCharts = 1
    }

    public enum DynamicReportOptions
    {
        DynamicPrintOptions = 1
    }

    public enum LandevelReportOptions
    {
        Default = 1
    }

    public enum ReportCount
    {
        One = 1
    }

    public enum ReportParameterOption
    {
        ShowPrintPreview = 1
    }
}
