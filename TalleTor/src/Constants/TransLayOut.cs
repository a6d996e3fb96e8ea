namespace TalleTor.Constants
{
    /// <summary>
    /// The element names of a saved report layout (the configuration the report screens read).
    /// </summary>
    public static class TransLayOut
    {
        public const string StandardColumns = "StandardColumns";
        public const string ColumnColor = "ColumnColor";
        public const string FormulaColumn = "FormulaColumn";
        public const string GroupByData = "GroupByData";
        public const string GroupByKeys = "GroupByKeys";
        public const string GroupByValues = "GroupByValues";
        public const string Conditions = "Conditions";
    }
}
