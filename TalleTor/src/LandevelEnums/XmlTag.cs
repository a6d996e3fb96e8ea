namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element names of the master import XML that is sent to the database: each constant is its own name.
    /// </summary>
    public static class XmlTag
    {
        public const string Import = "Import";
        public const string Mst = "Mst";
        public const string MstAddress = "MstAddress";
        public const string MstCustomerCRMInfo = "MstCustomerCRMInfo";
        public const string MstData = "MstData";
        public const string MstDeliveryAddress = "MstDeliveryAddress";
        public const string MstPreferences = "MstPreferences";
        public const string MstRegistrationInfo = "MstRegistrationInfo";
        public const string MstVehicleInfo = "MstVehicleInfo";
        public const string MstVoucherSeriesText = "MstVoucherSeriesText";
        public const string MstWebLoginInfo = "MstWebLoginInfo";
        public const string UniqueMstCode = "UniqueMstCode";
        // Names the synchronization window uses.
        public const string Branch = "Branch";
        public const string BranchId = "BranchId";
        public const string BranchCodeId = "BranchCodeId";
        public const string UsersCount = "UsersCount";
        public const string Status = "Status";
        public const string Mode = "Mode";
        public const string OfflineBranchesInfo = "OfflineBranchesInfo";
        public const string SystemCode = "SystemCode";
        public const string LK = "LK";
        public const string LCodeId = "LCodeId";
        public const string LCodeIdData = "LCodeIdData";
    }
}
