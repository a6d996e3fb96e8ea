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

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// What a report returns from IReport.ReportOptions, under the names the RalbeFen reports
    /// use; only the members the code names, numbered from 1.
    /// </summary>
    public enum ReportOptions
    {
        Listing = 1,
        DateWise,
        ListingReport,
        ParameterBased,
        PrintDesignAndSaveconfig,
        PrintReport,
        FromDate,
        Standard_Condition
    }

    public enum ReportWithOptions
    {
        ViewReport = 1
    }
}

namespace TalleTor.FusilEnums
{
    /// <summary>
    /// The Fusil reports' names for what IReport.ReportOptions returns; only the members the
    /// code names, numbered from 1.
    /// </summary>
    public enum ReportOptions
    {
        ExcelExport = 1
    }

    public enum ReportOptionMode
    {
        ClearAndViewReport = 1
    }
}

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The section and node names of a saved report layout (the XML that the report
    /// configuration screens write: StandardColumns, FormulaColumn, GroupByData with its keys
    /// and values, Conditions, and a column's ColumnColor / RowColor); the reports use them by
    /// name.
    /// </summary>
    public enum ReportConfigEnum
    {
        StandardColumns,
        FormulaColumn,
        GroupByData,
        GroupByKeys,
        GroupByValues,
        Conditions,
        ColumnColor,
        RowColor
    }
}
