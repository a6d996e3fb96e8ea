using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// The product import's grids (products, rates, taxes, alternative units, preferences,
    /// attributes, reorder levels), each started with one blank entry row, and the look-up lists
    /// of their combo boxes, as ItemMstViewModel loads them for the product master; written from
    /// its callers (ImportProducts, UpdateProductRatesNewUC). The import XML holds one element per
    /// grid with a row element per filled row (the blank last row is left out), as
    /// ImportAccountsViewModel writes the accounts import; its element and attribute names are
    /// the rows' own member names.
    /// </summary>
    public class ImportProductsViewModel
    {
        public ImportProductMstData _importProductMstData;
        public ImportProductTaxesData _importProductTaxesData;
        public ImportProductReorderData _importProductReorderData;

        public ObservableCollection<ImportProductMstData> _importProductMstDataSource = new ObservableCollection<ImportProductMstData>();
        public ObservableCollection<ImportProductRatesData> _importProductRatesDataSource = new ObservableCollection<ImportProductRatesData>();
        public ObservableCollection<ImportProductTaxesData> _importProductTaxesDataSource = new ObservableCollection<ImportProductTaxesData>();
        public ObservableCollection<ImportProductAlternativeUnitsData> _importProductAlternativeUnitsDataSource = new ObservableCollection<ImportProductAlternativeUnitsData>();
        public ObservableCollection<ImportProductPreferencesData> _importProductPreferencesDataSource = new ObservableCollection<ImportProductPreferencesData>();
        public ObservableCollection<ImportProductAttributesData> _importProductAttributesDataSource = new ObservableCollection<ImportProductAttributesData>();
        public ObservableCollection<ImportProductReorderData> _importProductReorderDataSource = new ObservableCollection<ImportProductReorderData>();

        public List<MstType> GroupList;
        public List<MstType> AllGroupList;
        public List<CommonMstData> BaseUnitList, UnitList, SalesUnitList, PurchaseUnitList, AlternativeUnitList, PriceListList,
            BrandList, CategoryList, SubCategoryList, TypeList, SubTypeList, StyleList, VariantList, TaxClassList, TaxRateList, LocationList;
        public List<PartyMstData> BranchList, VendorList, SalesAccountList, PurchaseAccountList;
        public List<MstTypeAccountsData> IsSerialNoProductList = new List<MstTypeAccountsData>();

        public ImportProductsViewModel()
        {
            ListHelper lh = new ListHelper();
            GroupList = lh.GetGroupList(MstTypeId.Product);
            AllGroupList = GroupList;
            BaseUnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            SalesUnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            PurchaseUnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            AlternativeUnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            BrandList = lh.GetCommonMstDataList(MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.Category);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.SubCategory);
            TypeList = lh.GetCommonMstDataList(MstTypeId.Type);
            SubTypeList = lh.GetCommonMstDataList(MstTypeId.SubType);
            StyleList = lh.GetCommonMstDataList(MstTypeId.Style);
            VariantList = lh.GetCommonMstDataList(MstTypeId.Variant);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            TaxRateList = lh.GetCommonMstDataList(MstTypeId.TaxRate);
            LocationList = lh.GetCommonMstDataList(MstTypeId.Location);
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Branch));
            VendorList = lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroup);
            SalesAccountList = lh.GetTop50PartyMstDataList(MstTypeId.AccountLedger);
            PurchaseAccountList = lh.GetTop50PartyMstDataList(MstTypeId.SundryCreditors);
            foreach (BarcodeTypeId barcodeType in Enum.GetValues(typeof(BarcodeTypeId)))
                IsSerialNoProductList.Add(new MstTypeAccountsData(Convert.ToInt32(barcodeType), LoginUserSession.GetEnumDescription(barcodeType)));
            ClearingValues();
        }

        /// <summary>
        /// Every grid back to its one blank entry row.
        /// </summary>
        public void ClearingValues()
        {
            _importProductMstData = new ImportProductMstData();
            _importProductTaxesData = new ImportProductTaxesData();
            _importProductReorderData = new ImportProductReorderData();
            _importProductMstDataSource.Clear();
            _importProductMstDataSource.Add(_importProductMstData);
            _importProductRatesDataSource.Clear();
            _importProductRatesDataSource.Add(new ImportProductRatesData());
            _importProductTaxesDataSource.Clear();
            _importProductTaxesDataSource.Add(_importProductTaxesData);
            _importProductAlternativeUnitsDataSource.Clear();
            _importProductAlternativeUnitsDataSource.Add(new ImportProductAlternativeUnitsData());
            _importProductPreferencesDataSource.Clear();
            _importProductPreferencesDataSource.Add(new ImportProductPreferencesData());
            _importProductAttributesDataSource.Clear();
            _importProductAttributesDataSource.Add(new ImportProductAttributesData());
            _importProductReorderDataSource.Clear();
            _importProductReorderDataSource.Add(_importProductReorderData);
        }

        /// <summary>
        /// A grid takes a new blank row only when its last row names a product.
        /// </summary>
        public bool CanAddProductNewRow()
        {
            return _importProductMstDataSource.Count == 0 || !string.IsNullOrEmpty(_importProductMstDataSource.Last().Product);
        }

        public bool CanAddRatesNewRow()
        {
            return _importProductRatesDataSource.Count == 0 || !string.IsNullOrEmpty(_importProductRatesDataSource.Last().Product);
        }

        public bool CanAddVatNewRow()
        {
            return _importProductTaxesDataSource.Count == 0 || !string.IsNullOrEmpty(_importProductTaxesDataSource.Last().Product);
        }

        /// <summary>
        /// The whole import: the products with their group, base unit and barcode type, then the
        /// rates, taxes, alternative units, preferences, attributes and reorder levels of the
        /// products named.
        /// </summary>
        public XElement GetImportingProductsData()
        {
            XElement root = new XElement("ImportProducts");
            root.Add(Rows("Products", "ProductsData", _importProductMstDataSource, x => new object[] {
                new XAttribute("MstId", _importProductMstData.MstId), new XAttribute("Product", x.Product ?? string.Empty),
                new XAttribute("Code", x.Code ?? string.Empty), new XAttribute("Alias", x.Alias ?? string.Empty),
                new XAttribute("Description", x.Description ?? string.Empty), new XAttribute("GroupId", x.Group != null ? x.Group.Id : 0),
                new XAttribute("BaseUnitId", x.BaseUnit != null ? x.BaseUnit.Id : 0), new XAttribute("HSN", x.HSN ?? string.Empty),
                new XAttribute("IsNonInventory", x.IsNonInventory), new XAttribute("IsSerialNoProduct", x.IsSerialNoProduct),
                new XAttribute("PLU", x.PLU ?? string.Empty), new XAttribute("EAN", x.EAN ?? string.Empty),
                new XAttribute("StyleNo", x.StyleNo ?? string.Empty), new XAttribute("ConsignmentNo", x.ConsignmentNo ?? string.Empty),
                new XAttribute("ExpiryDate", x.ExpiryDateAsString ?? string.Empty), new XAttribute("PRate", x.PRate),
                new XAttribute("SalesRate", x.SalesRate), new XAttribute("MRP", x.MRP), new XAttribute("Weight", x.Weight) }));
            root.Add(GetRatesXElement());
            root.Add(Rows("Taxes", "TaxesData", _importProductTaxesDataSource, x => new object[] {
                new XAttribute("Product", x.Product ?? string.Empty), new XAttribute("EffectiveFrom", x.EffectiveFrom.ToString("yyyy-MM-dd")),
                new XAttribute("TaxClassId", x.TaxClass.Id), new XAttribute("TaxRateId", x.TaxRate.Id) }));
            root.Add(Rows("AlternativeUnits", "AlternativeUnitsData", _importProductAlternativeUnitsDataSource, x => new object[] {
                new XAttribute("Product", x.Product ?? string.Empty), new XAttribute("AlternativeUnitId", x.AlternativeUnit != null ? x.AlternativeUnit.Id : 0),
                new XAttribute("ConversionFactor", x.ConversionFactor), new XAttribute("Barcode", x.Barcode ?? string.Empty) }));
            root.Add(Rows("Preferences", "PreferencesData", _importProductPreferencesDataSource, x => new object[] {
                new XAttribute("Product", x.Product ?? string.Empty), new XAttribute("VendorId", x.Vendor != null ? x.Vendor.BaseData.Id : 0),
                new XAttribute("LeadDays", x.LeadDays), new XAttribute("SalesAccountId", x.SalesAccount != null ? x.SalesAccount.BaseData.Id : 0),
                new XAttribute("PurchaseAccountId", x.PurchaseAccount != null ? x.PurchaseAccount.BaseData.Id : 0),
                new XAttribute("SalesUnitId", x.SalesUnit != null ? x.SalesUnit.Id : 0), new XAttribute("PurchaseUnitId", x.PurchaseUnit != null ? x.PurchaseUnit.Id : 0),
                new XAttribute("SalesQty", x.SalesQty), new XAttribute("PurchaseQty", x.PurchaseQty), new XAttribute("SalesRate", x.SalesRate),
                new XAttribute("PurchaseRate", x.PurchaseRate), new XAttribute("MRP", x.MRP) }));
            root.Add(Rows("Attributes", "AttributesData", _importProductAttributesDataSource, x => new object[] {
                new XAttribute("Product", x.Product ?? string.Empty), new XAttribute("BrandId", Id(x.Brand)), new XAttribute("CategoryId", Id(x.Category)),
                new XAttribute("SubCategoryId", Id(x.SubCategory)), new XAttribute("TypeId", Id(x.Type)), new XAttribute("SubTypeId", Id(x.SubType)),
                new XAttribute("StyleId", Id(x.Style)), new XAttribute("VariantId", Id(x.Variant)) }));
            root.Add(Rows("Reorder", "ReorderData", _importProductReorderDataSource, x => new object[] {
                new XAttribute("Product", x.Product ?? string.Empty), new XAttribute("BranchId", x.Branch != null ? x.Branch.BaseData.Id : 0),
                new XAttribute("LocationId", Id(x.Location)), new XAttribute("MinLevel", x.MinLevel),
                new XAttribute("ReorderLevel", x.ReorderLevel), new XAttribute("MaxLevel", x.MaxLevel) }));
            return root;
        }

        /// <summary>
        /// The rates update: the rates grid, with the Replace choice (1 replaces the products'
        /// rates of the same date, 0 adds) and the master id.
        /// </summary>
        public XElement GetImportingProductsRatesData(int replace)
        {
            return new XElement("ImportProducts", new XAttribute("MstId", _importProductMstData.MstId), new XAttribute("Replace", replace), GetRatesXElement());
        }

        private XElement GetRatesXElement()
        {
            return Rows("Rates", "RatesData", _importProductRatesDataSource, x => new object[] {
                new XAttribute("Product", x.Product ?? string.Empty), new XAttribute("ProductId", Id(x.Item)),
                new XAttribute("PriceListId", Id(x.PriceList)), new XAttribute("UnitId", Id(x.Unit)),
                new XAttribute("EffectiveFrom", x.EffectiveFrom.ToString("yyyy-MM-dd")), new XAttribute("Rate", x.Rate),
                new XAttribute("MRP", x.MRP), new XAttribute("DiscRate", x.DiscRate), new XAttribute("Disc", x.Disc),
                new XAttribute("MinRate", x.MinRate), new XAttribute("MaxRate", x.MaxRate), new XAttribute("NLC", x.NLC) });
        }

        private static long Id(CommonMstData data)
        {
            return data != null ? data.Id : 0;
        }

        /// <summary>
        /// One element per row but the blank entry row at the end.
        /// </summary>
        private static XElement Rows<T>(string name, string rowName, IList<T> rows, Func<T, object[]> attributes)
        {
            XElement xele = new XElement(name);
            for (int i = 0; i < rows.Count - 1; i++)
                xele.Add(new XElement(rowName, new XAttribute("RNo", i + 1), attributes(rows[i])));
            return xele;
        }
    }
}
