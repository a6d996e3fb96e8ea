namespace TalleTor
{
    /// <summary>
    /// Element and attribute names of a master's XML as the vehicle model master writes and
    /// reads it. Each name is the text written or read.
    /// </summary>
    public static class CommonData
    {
        public const string BaseUnit = "BaseUnit";
        public const string Body = "Body";
        public const string ChassisPrefix = "ChassisPrefix";
        public const string Code = "Code";
        public const string Color = "Color";
        public const string ColorId = "ColorId";
        public const string Description = "Description";
        public const string Disc = "Disc";
        public const string DiscRate = "DiscRate";
        public const string EffectiveFrom = "EffectiveFrom";
        public const string FeeComponentId = "FeeComponentId";
        public const string GroupId = "GroupId";
        public const string HSN = "HSN";
        public const string Header = "Header";
        public const string Inactive = "Inactive";
        public const string LocationOfRTA = "LocationOfRTA";
        public const string MRP = "MRP";
        public const string Mst = "Mst";
        public const string MstData = "MstData";
        public const string MstId = "MstId";
        public const string Name = "Name";
        public const string ParentId = "ParentId";
        public const string Preferences = "Preferences";
        public const string PriceListId = "PriceListId";
        public const string Rate = "Rate";
        public const string RoleId = "RoleId";
        public const string SubName = "SubName";
        public const string Tabs = "Tabs";
        public const string TaxClassId = "TaxClassId";
        public const string TaxRateId = "TaxRateId";
        public const string Taxes = "Taxes";
        public const string TypeId = "TypeId";
        public const string UnitId = "UnitId";
        public const string VehicleInfo = "VehicleInfo";
    }
}
