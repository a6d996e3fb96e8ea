namespace RalbeFen
{
    /// <summary>
    /// Element and attribute names of the report request XML.
    /// </summary>
    public static class XmlNames
    {
        public const string ReportData = "ReportData";
        public const string Options = "Options";
        public const string MenuItemId = "MenuItemId";
        public const string Report = "Report";
        public const string UserMenuItemId = "UserMenuItemId";
    }
}
