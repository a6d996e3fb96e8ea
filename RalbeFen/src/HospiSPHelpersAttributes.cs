namespace RalbeFen
{
    /// <summary>
    /// The sections of a saved hospital voucher as the edit procedures return them (the element
    /// names the medicine returns screen reads).
    /// </summary>
    public static class HospiSPHelpersAttributes
    {
        public const string Header = "Header";
        public const string Products = "Products";
        public const string Collections = "Collections";
        public const string ChargesDeductions = "ChargesDeductions";
        public const string Exchange = "Exchange";
        public const string Summary = "Summary";
        public const string Accounts = "Accounts";
        public const string BillsAdjusment = "BillsAdjusment";
        public const string VoucherDocuments = "VoucherDocuments";
        public const string CopyVNo = "CopyVNo";
        public const string Pendings = "Pendings";
    }
}
