namespace TalleTor.Constants
{
    /// <summary>
    /// The column headings of the group import sheet (the import grid's headings, which the
    /// sample file writes).
    /// </summary>
    public static class FileImportColumnNames
    {
        public const string Name = "Name";
        public const string Type = "Type";
        public const string Group = "Group";
        public const string Code = "Code";
        public const string Description = "Description";
    }
}
