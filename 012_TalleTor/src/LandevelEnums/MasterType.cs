using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// MasterGroups is 0 and so is the default value of this enum.
    /// </summary>
    public enum MasterType
    {
        [Description("Master Groups")]
        MasterGroups = 0,
        [Description("Masters")]
        Masters = 1,
        /// <summary>
        /// 2 stands for groups and masters together, and 11 plays the same role for the All forms
        /// at 9 and 10.
        /// </summary>
        [Description("Both Master Groups And Masters")]
        BothMasterGroupsAndMasters = 2,
        [Description("Masters By ParentId")]
        MastersByParentId = 3,
        [Description("Products By SerializedNo")]
        ProductsBySerializedNo = 4,
        [Description("Products By Is Inventory")]
        ProductsByIsInventory = 5,
        [Description("Products By Is Non Inventory")]
        ProductsByIsNonInventory = 6,
        [Description("Masters With PDC Account")]
        MastersWithPDCAccount = 7,
        /// <summary>
        /// The Description reads "User Wise Branches" while the member is UserWiseBranchMasters;
        /// code comparing text must use the Description.
        /// </summary>
        [Description("User Wise Branches")]
        UserWiseBranchMasters = 8,
        [Description("All Masters")]
        AllMasters = 9,
        [Description("All Masters Groups")]
        AllMasterGroups = 10,
        [Description("Both All Masters Groups And Masters")]
        BothAllMasterGroupsAndMasters = 11,
        [Description("Master Alias")]
        MasterAlias = 12,
        [Description("Products By Static And AU Barcodes")]
        ProductsByStaticAndAUBarcodes = 13,
        [Description("Products By Is Finished Products")]
        ProductsByIsFinishedProducts = 14,
        [Description("Products By Is Raw Materials")]
        ProductsByIsRawMaterials = 15,
        [Description("Products And Location Wise RawMaterials")]
        ProductsAndLocationWiseRawMaterials = 16,
        [Description("Masters By Code")]
        MastersByCode = 17,
        [Description("Account Tree Members")]
        AccountTreeMembers = 18,
        [Description("Masters By ProductTypeId")]
        MastersByProductTypeId = 19,
        [Description("Products By Is Non Inventory without RawMaterials")]
        ProductsByIsNonInventoryWithoutRawMaterials = 20,
        [Description("Products By SectionId")]
        ProductsBySectionId = 21,
        [Description("Products By Is Non Raw Materials")]
        ProductsByIsNonRawMaterials = 22,
        [Description("Products By Code with SectionId")]
        ProductsByCodewithSectionId = 23,
        [Description("Products By Code with Non Raw Materials and SectionId")]
        ProductsByCodewithNonRawMaterialsandSectionId = 24,
        [Description("Products By Is Inventory With ParentId")]
        ProductsByIsInventoryWithParentId =25,
        [Description("Products By Code with ParentId")]
        ProductsByCodewithParentId = 26,
        [Description("Transportation Fee Components By Name")]
        TransportationFeeComponentsByName = 27,
        /// <summary>
        /// 28 is skipped, so the values are not contiguous and 28 matches no member.
        /// </summary>
        [Description("Products By Non SerializedNo With ParentId")]
        ProductsByNonSerializedNoWithParentId = 29,
        [Description("Products By PriceList")]
        ProductsByPriceList = 30,
        /// <summary>
        /// The member name is spelt NonSerializeNo, unlike NonSerializedNo at 29; lookups by name
        /// must use this spelling.
        /// </summary>
        [Description("Products By Non SerializedNo PriceList")]
        ProductsByNonSerializeNoWithPriceList = 31,
        [Description("Products By Is Non Inventory With ParentId")]
        ProductsByIsNonInventoryWithParentId = 32,
        [Description("Products By Unique Barcodes")]
        ProductsByUniqueBarcodes = 33,
        /// <summary>
        /// Appended last; new members should follow 34 so existing stored values keep their
        /// meaning.
        /// </summary>
        [Description("Enable Party Wise Products")]
        EnablePartyWiseProducts = 34,
        Accounts = 35,
        AccountsWithHeadTypes = 36,
        AccountsWithHeadTypesWithoutBalance = 37,
        AccountsWithHeadTypesWithoutCashBank = 38,
        AllActiveMasters = 39,
        BranchWithOutProperties = 40,
        DualUniqueBarcodeProducts = 41,
        NonProductMaterial_ByCode = 42,
        ProdListByParentIdIInvORIsNonInv = 43,
        ProductAlias = 44,
        ProductMaterial_ByCode = 45,
        ProductsAndLocationWistRawMaterialByName = 46,
        ProductsByCode = 47,
        ProductsByIsInventoryWithParentsId = 48,
        ProductsByParentId = 49,
        ProductsIsFinishedByName = 50,
        ProductsIsRawMaterialByName = 51,
        ProductsWithOutInvRawmaterials = 52,
        ProductsWithParentId = 53,
        ProductsWithPrice = 54,
        ProductsWithSerialNumber = 55,
        Products_WithOut_IsInventory = 56,
        Products_With_IsInventory = 57,
        ROG_VSAllBranches = 58,
        SerializedProducts = 59,
        SerializedProductsWithParentIds = 60,
        Top50NonProductMaterial_ByCode = 61,
        Top50ProductMaterialWthBatch_ByCode = 62,
        Top50ProductMaterial_ByCode = 63,
        Top50ProductsBasedOnParty = 64,
        Top50ProductsByParentIdByCode = 65,
        TransportationComponents = 66
    }
}
