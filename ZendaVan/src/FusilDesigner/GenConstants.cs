namespace GarlaRex.Data
{
    /// <summary>
    /// Names the bills adjustment tab compares query placeholders and column names with.
    /// </summary>
    public static class GenConstants
    {
        public static class FColumnNames
        {
            public const string BAAdjustments = "BAAdjustments", HAmount = "HAmount", BABalance = "BABalance", BAAutoAdjust = "BAAutoAdjust", BAAdjust = "BAAdjust",
                PendingTypeId = "PendingTypeId", Party = "Party", Branch = "Branch", BillValue = "BillValue", BAPendingId = "BAPendingId", AgainstTransId = "AgainstTransId";
        }
    }
}
