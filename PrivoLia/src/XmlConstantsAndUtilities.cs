namespace PrivoLia
{
    /// <summary>
    /// Element and attribute names of the voucher XML sent to the database: each constant is its
    /// own name (a ...Tag constant names the element without "Tag"), as the purchase voucher's
    /// other pieces write them.
    /// </summary>
    public static class XmlConstantsAndUtilities
    {
        public const string AcceptedBinId = "AcceptedBinId";
        public const string AcceptedQty = "AcceptedQty";
        public const string AccountId = "AccountId";
        public const string Address1 = "Address1";
        public const string Address2 = "Address2";
        public const string Address3 = "Address3";
        public const string AgentId = "AgentId";
        public const string AreaId = "AreaId";
        public const string BEDAccountId = "BEDAccountId";
        public const string BRSClearDate = "BRSClearDate";
        public const string BRSStatus = "BRSStatus";
        public const string BeatId = "BeatId";
        public const string BinId = "BinId";
        public const string BranchId = "BranchId";
        public const string Broker = "Broker";
        public const string CSTAccountId = "CSTAccountId";
        public const string City = "City";
        public const string ContraAccountId = "ContraAccountId";
        public const string CostCentreId = "CostCentreId";
        public const string CurrencyId = "CurrencyId";
        public const string Date = "Date";
        public const string DepartmentId = "DepartmentId";
        public const string DivisionId = "DivisionId";
        public const string DocumentPath1 = "DocumentPath1";
        public const string DocumentPath2 = "DocumentPath2";
        public const string DocumentPath3 = "DocumentPath3";
        public const string DocumentPhoto1 = "DocumentPhoto1";
        public const string DocumentPhoto2 = "DocumentPhoto2";
        public const string DocumentPhoto3 = "DocumentPhoto3";
        public const string Driver = "Driver";
        public const string DueDate = "DueDate";
        public const string EdCessAccountId = "EdCessAccountId";
        public const string Email = "Email";
        public const string ExchangeRate = "ExchangeRate";
        public const string ExchangeRateTypeId = "ExchangeRateTypeId";
        public const string ExecutiveId = "ExecutiveId";
        public const string HeaderDataTag = "HeaderData";
        public const string HeaderTag = "Header";
        public const string LRDate = "LRDate";
        public const string LRNo = "LRNo";
        public const string LocationId = "LocationId";
        public const string MRVNoId = "MRVNoId";
        public const string MenuItemId = "MenuItemId";
        public const string MobileNo = "MobileNo";
        public const string Name = "Name";
        public const string Occupation = "Occupation";
        public const string OrderVNoId = "OrderVNoId";
        public const string PIN = "PIN";
        public const string Phone = "Phone";
        public const string PriceListId = "PriceListId";
        public const string ProfitCentreId = "ProfitCentreId";
        public const string ProjectId = "ProjectId";
        public const string RNo = "RNo";
        public const string RefBillDate = "RefBillDate";
        public const string RefBillNo = "RefBillNo";
        public const string RejectedBinId = "RejectedBinId";
        public const string RejectedQty = "RejectedQty";
        public const string Remarks = "Remarks";
        public const string RoundoffAccountId = "RoundoffAccountId";
        public const string RouteId = "RouteId";
        public const string SHEdCessAccountId = "SHEdCessAccountId";
        public const string ServiceTaxAccountId = "ServiceTaxAccountId";
        public const string TaxClassId = "TaxClassId";
        public const string TaxTypeId = "TaxTypeId";
        public const string TransId = "TransId";
        public const string TransporterId = "TransporterId";
        public const string VATAccountId = "VATAccountId";
        public const string Vehicle = "Vehicle";
        public const string VoucherTypeId = "VoucherTypeId";
        public const string WarehouseId = "WarehouseId";
        public const string Waybill = "Waybill";

        // The names the medicine return's body and header fill reads (HSPMedicinesNewReturnsUC.InvoiceAndCopyFill).
        public const string AddlDisc = "AddlDisc";
        public const string AddlDiscRate = "AddlDiscRate";
        public const string BED = "BED";
        public const string BrandId = "BrandId";
        public const string CF = "CF";
        public const string CategoryId = "CategoryId";
        public const string Collections = "Collections";
        public const string ColorId = "ColorId";
        public const string ConsignmentNo = "ConsignmentNo";
        public const string Customer = "Customer";
        public const string Disc = "Disc";
        public const string DiscRate = "DiscRate";
        public const string ExpiryDate = "ExpiryDate";
        public const string Header = "Header";
        public const string LineInfo = "LineInfo";
        public const string MRP = "MRP";
        public const string MarginRate = "MarginRate";
        public const string PRate = "PRate";
        public const string PendingId = "PendingId";
        public const string ProductId = "ProductId";
        public const string Products = "Products";
        public const string ProductsBarcodesData = "ProductsBarcodesData";
        public const string ProductsData = "ProductsData";
        public const string Qty = "Qty";
        public const string RackId = "RackId";
        public const string Rate = "Rate";
        public const string RatioWithVAT = "RatioWithVAT";
        public const string RatioWithoutVAT = "RatioWithoutVAT";
        public const string ReturnQty = "ReturnQty";
        public const string SDiscRate = "SDiscRate";
        public const string SalesRate = "SalesRate";
        public const string SchemeDiscRate = "SchemeDiscRate";
        public const string SchemeQty = "SchemeQty";
        public const string SizeId = "SizeId";
        public const string StyleId = "StyleId";
        public const string StyleNo = "StyleNo";
        public const string SubCategoryId = "SubCategoryId";
        public const string SubTypeId = "SubTypeId";
        public const string TypeId = "TypeId";
        public const string UPLUG = "UPLUG";
        public const string UnitId = "UnitId";
        public const string VariantId = "VariantId";
        public const string Date1 = "Date1";
        public const string PartNo2 = "PartNo2";
    }
}
