namespace RalbeFen
{
    /// <summary>
    /// Element names of a saved report configuration.
    /// </summary>
    public static class ReportConfigControlDataXmlNames
    {
        public const string StandardColumns = "StandardColumns";
        public const string FormulaColumn = "FormulaColumn";
        public const string GroupByData = "GroupByData";
        public const string GroupByKeys = "GroupByKeys";
        public const string GroupByValues = "GroupByValues";
        public const string Conditions = "Conditions";
    }
}
