namespace RalbeFen
{
    /// <summary>
    /// Element and attribute names of the medicine sale's save, edit and pending look-up XML
    /// (each the name itself, as the other sales screens write them).
    /// </summary>
    public static class ControlAttributes
    {
        public const string Trans = "Trans";
        public const string Ledger = "Ledger";
        public const string Data = "Data";
        public const string Voucher = "Voucher";
        public const string VoucherData = "VoucherData";
        public const string VoucherNo = "VoucherNo";
        public const string MenuItemId = "MenuItemId";
        public const string ReturnMenuItemId = "ReturnMenuItemId";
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
