namespace RalbeFen
{
    /// <summary>
    /// The report options that the report screens return to the report host (an int that nothing
    /// reads); numbered in order from 1, as the code gives no values.
    /// </summary>
    public enum ReportType
    {
        Generic = 1,
        ListingReport
    }

    public enum ReportStatus
    {
        NormalReport = 1
    }

    public enum LandevelBool
    {
        False = 0,
        True = 1
    }

    public enum MethodReturnType
    {
        ObjectId = 1
    }

    public enum OptionType
    {
        AllRequired = 1
    }
}
