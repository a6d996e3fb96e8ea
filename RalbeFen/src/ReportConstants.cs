namespace RalbeFen
{
    /// <summary>
    /// Names of the filterable report grid columns; a name less its "dg" prefix is the property
    /// the filter reads.
    /// </summary>
    public static class ReportConstants
    {
        public const string dgUserMenuItemName = "dgUserMenuItemName";
        public const string dgBaseMenuItemName = "dgBaseMenuItemName";
        public const string dgUserRole = "dgUserRole";
        public const string dgPosition = "dgPosition";
        public const string dgParentMenuItemName = "dgParentMenuItemName";
    }
}
