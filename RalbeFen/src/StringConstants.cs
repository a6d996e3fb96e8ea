namespace RalbeFen
{
    /// <summary>
    /// The XML element and attribute names the retail point of sale writes and reads; each is its
    /// own name, as the screen's other pieces write them literally ("Voucher", "VoucherData").
    /// </summary>
    public static class StringConstants
    {
        public const string Voucher = "Voucher";
        public const string VoucherData = "VoucherData";
        public const string MenuItemId = "MenuItemId";
        public const string POSReturnMenuItemId = "POSReturnMenuItemId";
        public const string PendingId = "PendingId";
        public const string PendingTypeId = "PendingTypeId";
        public const string PendingVNo = "PendingVNo";
        public const string PendingDate = "PendingDate";
        public const string PendingValue = "PendingValue";
        public const string PendingSetoffValue = "PendingSetoffValue";
        public const string RefBillNo = "RefBillNo";
        public const string RefBillDate = "RefBillDate";
    }
}
