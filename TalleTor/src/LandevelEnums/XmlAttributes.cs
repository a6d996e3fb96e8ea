namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of the master import XML that is sent to the database: each constant is its own name.
    /// (The file is not named XmlAttribute.cs: MSBuild would take it for XMLATTRIBUTE.cs, whose name differs only in case.)
    /// </summary>
    public static class XmlAttribute
    {
        public const string Code = "Code";
        public const string CreatedDate = "CreatedDate";
        public const string CreatedTime = "CreatedTime";
        public const string Description = "Description";
        public const string GroupId = "GroupId";
        public const string Inactive = "Inactive";
        public const string MstId = "MstId";
        public const string Name = "Name";
        public const string ParentId = "ParentId";
        public const string RoleId = "RoleId";
        public const string TypeId = "TypeId";
        public const string UserId = "UserId";
    }
}
