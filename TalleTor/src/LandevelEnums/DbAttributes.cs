namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of the XML that is sent to the database: each constant is its own name.
    /// </summary>
    public static class DbAttributes
    {
        public const string BarcodeTypeId = "BarcodeTypeId";
        public const string BranchId = "BranchId";
        public const string BrandId = "BrandId";
        public const string EmployeeId = "EmployeeId";
        public const string LocationId = "LocationId";
        public const string MstId = "MstId";
        public const string Name = "Name";
        public const string PayLocationId = "PayLocationId";
        public const string TypeId = "TypeId";
        public const string UserId = "UserId";
    }
}
