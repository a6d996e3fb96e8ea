namespace RalbeFen
{
    /// <summary>
    /// Element names of a saved report configuration (read by name).
    /// </summary>
    public enum ReportConfigGridName
    {
        StandardColumns = 1,
        FormulaColumn,
        GroupByData,
        GroupByKeys,
        GroupByValues,
        Conditions
    }
}
