namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Names of the attributes that the job work voucher reads from and writes to its XML
    /// (each constant holds its own name).
    /// </summary>
    public static class AttributeHelper
    {
        public const string AddlDisc = "AddlDisc";
        public const string AddlDiscRate = "AddlDiscRate";
        public const string AgainestTransId = "AgainestTransId";
        public const string CF = "CF";
        public const string CSTRate = "CSTRate";
        public const string ColorId = "ColorId";
        public const string ContraAccountId = "ContraAccountId";
        public const string CustomsDuty = "CustomsDuty";
        public const string Disc = "Disc";
        public const string DiscRate = "DiscRate";
        public const string DueDate = "DueDate";
        public const string EdCessRate = "EdCessRate";
        public const string ExecutiveId = "ExecutiveId";
        public const string FreeCF = "FreeCF";
        public const string FreeQty = "FreeQty";
        public const string Gross = "Gross";
        public const string Grosss = "Grosss";
        public const string LineInfo = "LineInfo";
        public const string MenuItemId = "MenuItemId";
        public const string Narration1 = "Narration1";
        public const string PendingBalanceQty = "PendingBalanceQty";
        public const string PendingId = "PendingId";
        public const string PendingItemId = "PendingItemId";
        public const string PendingQty = "PendingQty";
        public const string PendingVNo = "PendingVNo";
        public const string PendingVNoDate = "PendingVNoDate";
        public const string PendingValue = "PendingValue";
        public const string ProductId = "ProductId";
        public const string ProjectId = "ProjectId";
        public const string Qty = "Qty";
        public const string QtyInBase = "QtyInBase";
        public const string RNo = "RNo";
        public const string Rate = "Rate";
        public const string RawMaterialId = "RawMaterialId";
        public const string RefBillDate = "RefBillDate";
        public const string RefBillNo = "RefBillNo";
        public const string RouteId = "RouteId";
        public const string SHEdCessRate = "SHEdCessRate";
        public const string ScrapProductId = "ScrapProductId";
        public const string ServiceTaxRate = "ServiceTaxRate";
        public const string SizeId = "SizeId";
        public const string UnitId = "UnitId";
        public const string VATRate = "VATRate";
        public const string VoucherNo = "VoucherNo";
    }

    /// <summary>
    /// Names of the elements of the job work voucher's XML.
    /// </summary>
    public static class StringHelper
    {
        public const string ProductsData = "ProductsData";
        public const string Voucher = "Voucher";
        public const string VoucherData = "VoucherData";
    }
}
