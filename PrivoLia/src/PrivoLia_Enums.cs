/*
 * Declares the named constants used across customer, party, ledger, barcode, payroll, fleet,
 * hospitality and licensing code, grouped by area in regions. Most members carry a
 * DescriptionAttribute from System.ComponentModel with display text, and a reader of that
 * attribute finds nothing for members that lack one. Many members have explicit numbers, and those
 * numbers are what a cast to or from int sees. A member without an initializer takes the previous
 * member's value plus one. Several enums give two or three names the same number, so turning a
 * number back into a name can be ambiguous.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    #region Enums

    #region Customer master enums

    //Insurance Type
    public enum InsuranceType
    {
        /// <summary>
        /// Values start at 1, so default(InsuranceType), which is 0, names no member. A field that
        /// is never set reads as an unnamed value rather than as PatientAccount.
        /// </summary>
        [Description("Patient Account")]
        PatientAccount = 1,
        [Description("Insurance Account")]
        InsuranceAccount = 2
    }
    #endregion
    #region Party master enums

    //Integration Mode
    public enum IntegrationMode { OnlineMode = 0, OfflineMode = 1, SemiOfflineMode = 2 }
    //Interest Calc Type
    public enum InterestCalcType
    {
        /// <summary>
        /// The Description holds the display text, so a description lookup on 1 gives "Day Wise"
        /// while ToString gives "DayWise". Like InsuranceType, 0 names nothing here.
        /// </summary>
        [Description("Day Wise")]
        DayWise = 1,
        [Description("Month Wise")]
        MonthWise = 2
    }
    #endregion
    #region Common Master Enums

    //Ledger type
    public enum FinanceType { Credit = 0, Debit = 1, Both = 2, None = 3 }
    //Ledger type
    public enum InventoryType { Input = 0, Output = 1, None = 2 }
    //Type of Account
    public enum AccountType
    {
        /// <summary>
        /// Only 1 and 2 are defined. Enum.IsDefined(typeof(AccountType), 0) is false, which lets
        /// code tell an unset account type from a chosen one.
        /// </summary>
        [Description("Bank Account")]
        BankAccount = 1,
        [Description("Cash Account")]
        CashAccount = 2
    }
    //Cloak Room And Lock
    public enum CloakRoomAndLock
    {
        /// <summary>
        /// Only the first three members have explicit numbers and display text.
        /// </summary>
        [Description("Cloak Room")]
        CloakRoom = 1,
        [Description("Locker")]
        Locker = 2,
        [Description("Luggage")]
        Luggage = 3,
        /// <summary>
        /// Clock has no initializer, so it follows Luggage: 3 + 1 = 4, and ReceiveReturnSundries is
        /// then 5. Neither has a Description, so a display-text lookup for 4 or 5 finds no
        /// attribute.
        /// </summary>
        Clock,
        ReceiveReturnSundries
    }

    //Barcode Type
    public enum BarcodeTypeId
    {
        /// <summary>
        /// Only members 1 to 13 carry a Description. Every member from A onward has an explicit
        /// value exactly one above the line before it, so the enum covers 1 to 296 with no gaps and
        /// no repeated number. Casting any int in that range gives a named member.
        /// </summary>
        [Description("Serial Number Barcode Product")]
        SerialNoBarcodeProduct = 1,
        [Description("Static Barcode Product")]
        StaticBarcodeProduct = 2,
        [Description("AlternativeUnit Barcode Product")]
        AlternativeUnitBarcodeProduct = 3,
        [Description("Splitable Barcode Product")]
        SplitableBarcodeProduct = 4,
        [Description("Manual Barcode Product")]
        ManualBarcodeProduct = 5,
        [Description("Batch Barcode Product")]
        BatchBarcodeProduct = 6,
        [Description("Capital Good")]
        CapitalGood = 7,
        [Description("Raw Material")]
        RawMaterial = 8,
        [Description("Batch Barcode With PLU")]
        BatchBarcodeWithPLU = 9,
        [Description("Liquor")]
        Liquor = 10,
        [Description("Food")]
        Food = 11,
        [Description("Beverages")]
        Beverages = 12,
        [Description("Than Barcode Product")]
        ThanBarcodeProduct = 13,
        /// <summary>
        /// Single-letter members such as A (14), B (23) and C (57) are ordinary values in the same
        /// run. Only their numbers matter to a cast.
        /// </summary>
        A = 14,
        Additional = 15,
        AdvanceBarcode = 16,
        AliasCode = 17,
        Article_Bundle = 18,
        Article_MRP_based_barcode = 19,
        Auto = 20,
        AvailableItems = 21,
        AztecCode = 22,
        B = 23,
        BARCODE_CLASSWISE = 24,
        BB = 25,
        BMBC = 26,
        /// <summary>
        /// BarCode (27) and Barcode (30) differ only in letter case. C# names are case-sensitive,
        /// so both are legal and Enum.Parse without ignoreCase maps each spelling to its own value.
        /// Do not parse these names case-insensitively and expect a single answer.
        /// </summary>
        BarCode = 27,
        BarCodeSplitable = 28,
        BarCodeStatic = 29,
        /// <summary>
        /// Other pairs in the same position include SerialNoBarCode (229) and SerialNoBarcode
        /// (230), Serial (225) and serial (296), and Manual (150) and manual (295). They are
        /// distinct numbers despite reading alike.
        /// </summary>
        Barcode = 30,
        BarcodeDisabled = 31,
        BarcodeQty = 32,
        BarcodeReader = 33,
        BarcodeTypeForSMProd = 34,
        BarcodeTypeForSizeProd = 35,
        BarcodeTypeForTonProd = 36,
        BarcodeTypeId2 = 37,
        BarcodeWithSerial = 38,
        Batch = 39,
        BatchBarcode = 40,
        BatchBarcode6 = 41,
        BatchCategoryWiseManual = 42,
        BatchInfo = 43,
        BatchManual = 44,
        BatchNo = 45,
        BatchNoWise = 46,
        BatchNonUnique = 47,
        BatchProduct = 48,
        BatchSerial = 49,
        BatchUnique = 50,
        Batch_No = 51,
        Batchbarcodewithmodel = 52,
        BinBarcode = 53,
        BitBarcode = 54,
        Both = 55,
        Burst_Pack_UPC = 56,
        C = 57,
        CAPILLARY = 58,
        COMBINATION = 59,
        CUSTOM = 60,
        CYRARELPacked = 61,
        CapitalGoods = 62,
        CategoryWiseManual = 63,
        ChassisNo = 64,
        ChassisNoBarcode = 65,
        Code128 = 66,
        Code128AB = 67,
        Code128ABC = 68,
        Code128BC = 69,
        Code128C = 70,
        Code39 = 71,
        CodeWiseScheme9 = 72,
        ColorSize = 73,
        ColorStyleSize = 74,
        Colouredstones = 75,
        CombiBarcode = 76,
        Common = 77,
        CommonBarcode = 78,
        ComponentBarcode = 79,
        Composite = 80,
        CompositeBarcode = 81,
        CompositeItem = 82,
        CompositeProduct = 83,
        CompositeProductBarcode = 84,
        CreateForAll = 85,
        CreateForAllnScanNBarcode = 86,
        D = 87,
        DataMatrix = 88,
        Diamond = 89,
        Direct = 90,
        DnrDocumentBarcode = 91,
        Dotted_Herbal = 92,
        E = 93,
        EAN0 = 94,
        EAN08 = 95,
        EAN13 = 96,
        EANCode = 97,
        EANRateMRPIRNo = 98,
        EMI = 99,
        EMIEAN = 100,
        EMIWithOldPrice = 101,
        /// <summary>
        /// Ean13 (102) is a separate value from EAN13 (96). A comparison against one does not match
        /// the other.
        /// </summary>
        Ean13 = 102,
        EmptyDeviceSIM = 103,
        EnterWhileSales = 104,
        ExpiryDate = 105,
        ExpiryProduct = 106,
        F = 107,
        FW = 108,
        Farmer = 109,
        GS1128 = 110,
        GTIN = 111,
        Gents = 112,
        HERBAL_WITHOUT_COLOR_AND_SIZE = 113,
        HMBarcodeNoSerialNo = 114,
        I = 115,
        IMEI = 116,
        IMEIBarCode = 117,
        IMEIBarcode = 118,
        IMEINo = 119,
        IMEINoA = 120,
        IMEINoB = 121,
        IMEINoBarcode = 122,
        IgnoreSerialNo = 123,
        InovaWeightingScaleBarcode = 124,
        Internal = 125,
        InternalCode = 126,
        Inventory_Batch_No_Expiry_Type = 127,
        Inventory_Batch_No_MRP_Expiry_Type = 128,
        IsDynamicConsientNoBarcode = 129,
        IsDynamicExpiryDateBarcode = 130,
        IsDynamicPvtdBarcode = 131,
        IsDynamicSerialNoBarcode = 132,
        IsSerialNoProductAndAutoBarcodeType = 133,
        ItemAndSlNOBarocde = 134,
        ItemSerialCode = 135,
        ItemWise = 136,
        ItemWiseRateBarcode = 137,
        ItemandBatchBarocde = 138,
        ItfNonEAN = 139,
        ItfWiseEAN13 = 140,
        License = 141,
        Link3 = 142,
        Lot_No = 143,
        M = 144,
        MACHINE = 145,
        MANUFACTURINGBARCODE = 146,
        MASTERBARCODE = 147,
        MBBC = 148,
        MSI = 149,
        Manual = 150,
        ManualBarcode = 151,
        ManualBarcode5 = 152,
        ManualBarcodeUnique = 153,
        ManualTypeProduct = 154,
        ManualUnique = 155,
        Manualbarcodewithmodel = 156,
        Metal = 157,
        MobileIMEINoType = 158,
        MultiColorProduct = 159,
        MultiPack = 160,
        Multibarcode = 161,
        MultipleBarcodes = 162,
        NONE = 163,
        NONSERIAL = 164,
        NORMALSERIALNO = 165,
        NoBarcode = 166,
        NoBarcode1 = 167,
        NoINStockBarcode = 168,
        NoSerial = 169,
        Nobarcodewithsize = 170,
        NonSerial = 171,
        NonSerialProduct = 172,
        NonSerializedMultiPack = 173,
        /// <summary>
        /// None is 174 and NONE is 163. Neither is 0, so default(BarcodePanelTypeId)'s counterpart
        /// here, default(BarcodeTypeId), is 0 and names no member at all.
        /// </summary>
        None = 174,
        Normal = 175,
        PART = 176,
        PDF417 = 177,
        PLU = 178,
        PartialEntry = 179,
        Power = 180,
        ProductBarcode = 181,
        ProductCheckDigit = 182,
        ProductImei = 183,
        ProductPhysicalEntry = 184,
        ProductSerialNo = 185,
        ProductSerialNoBarCode = 186,
        ProductSerialNoBarCodeorBatchwithSerialNoBarCode = 187,
        ProductWise = 188,
        Purchase = 189,
        PurityTag = 190,
        QR = 191,
        QRCode = 192,
        QROtherSite = 193,
        QtyWise = 194,
        REVISEDBARCODE = 195,
        RMA = 196,
        RMASingle = 197,
        RMASingleUnique = 198,
        RNO = 199,
        RandomWeight = 200,
        Ratio = 201,
        Raw = 202,
        Rental_Batch_Tag_IMEI_Quantity_MRP_RMA_Type = 203,
        Rental_Batch_Tag_No_IMEI_Quantity_RMANoBatchNoMRP = 204,
        Rental_Serial_No_Manual_TypeAuto_RMANoBatchNoMRPExpiry = 205,
        Rfid = 206,
        SERIAL = 207,
        SERIALLOT = 208,
        SERIALNO = 209,
        SERIALNOBARCODETYPE = 210,
        SERIALNOWITHOUTBARCODETYPE = 211,
        SI = 212,
        SINumberWise = 213,
        SM = 214,
        SN = 215,
        SNO128 = 216,
        SNO39 = 217,
        SNStrict = 218,
        STAR_WITHOUT_COLOR_AND_SIZE = 219,
        STATIC = 220,
        SVcompound = 221,
        SaveToETCBarcodeTable = 222,
        ScanSerialNo = 223,
        Sequential = 224,
        Serial = 225,
        SerialBarcode = 226,
        SerialBatchBarcode = 227,
        SerialNo = 228,
        SerialNoBarCode = 229,
        SerialNoBarcode = 230,
        SerialNoProduct = 231,
        SerialNoWise = 232,
        SerialNoWiseBarcode = 233,
        SerialNoWithMRP = 234,
        SerialNoWithOutMRP = 235,
        SerialNos = 236,
        SerialNowithModel = 237,
        SerialNumber = 238,
        SerialNumberwithSystemBarcode = 239,
        SerialNumberwithoutSystemBarcode = 240,
        SerialProduct = 241,
        SerialUnique = 242,
        SerialVariant = 243,
        SerialWithoutPrefixSuffix = 244,
        Serial_No = 245,
        SerialbatchNo = 246,
        Serialnumber = 247,
        SerielNoProduct = 248,
        ServiceBarcode = 249,
        ServiceItemBarcode13 = 250,
        ServiceNoMobileNumberExpiryDate = 251,
        Single = 252,
        SingleBarcode = 253,
        SingleBarcodeforManyUnits = 254,
        SingleCustomBarcodeGenerator = 255,
        SingleDefaultBarcodeGenerator = 256,
        SplitBarcode = 257,
        SplitableBarcode = 258,
        SplitableProduct = 259,
        Static = 260,
        StaticBarcode = 261,
        SuperMinYesNo = 262,
        Textile = 263,
        Ton = 264,
        UNIQUE_BARCODE_BASED = 265,
        UPCA = 266,
        UPCE = 267,
        UPLUG = 268,
        U_SERIAL = 269,
        Unique = 270,
        UniqueNo = 271,
        UniqueRFID = 272,
        UniqueSerialNoEnabled = 273,
        UniqueSerialNoEnabled_Manual = 274,
        UniqueUnqiueId = 275,
        UniquekeyEntryOnPurchase = 276,
        Value_Item = 277,
        Variant = 278,
        WarrantyCardNo = 279,
        Weighing = 280,
        Weight = 281,
        WeightBatchBarcode = 282,
        Weight_Item = 283,
        Weight_No = 284,
        WithExpDateWithoutSerialNo = 285,
        WithoutSerialNoAndWithoutMRP = 286,
        WithoutSerialNoWithoutExpDate = 287,
        /// <summary>
        /// A C# identifier cannot begin with a digit, so these names lead with an underscore. The
        /// digits are part of the name only: _13_ManualSerialNoWithPrint is 288, not 13.
        /// </summary>
        _13_ManualSerialNoWithPrint = 288,
        _1_NoSerialorManualBarcodeProduct = 289,
        _5_SerialNoWithNoPrintIn1Entry = 290,
        _6_SerialNoWithPrint = 291,
        _9_ManualBarcodeProduct = 292,
        _BARCODE_STANDARD_ID = 293,
        duplicate = 294,
        manual = 295,
        serial = 296
    }
    //Barcode Type
    public enum BarcodePanelTypeId
    {
        /// <summary>
        /// Unlike most enums here, this one starts at 0, so default(BarcodePanelTypeId) is
        /// SinglePanel. Each value is one less than the panel count it names; for example,
        /// FourPanel is 3.
        /// </summary>
        [Description("Single Panel")]
        SinglePanel = 0,
        [Description("Double Panel")]
        DoublePanel = 1,
        [Description("Triple Panel")]
        TriplePanel = 2,
        [Description("Four Panel")]
        FourPanel = 3
    }

    //Branch User Master Client Type
    public enum ClientType
    {
        /// <summary>
        /// Values run 1 to 3 with no 0. An unset ClientType is an unnamed value, not LAN.
        /// </summary>
        [Description("LAN Users")]
        LAN = 1,
        [Description("Online Users")]
        Online = 2,
        [Description("Mobile Users")]
        Mobile = 3
    }
    //To set master's
    public enum MasterType
    {
        /// <summary>
        /// The first block runs from 0 upward with display text, so default(MasterType) is 0. That
        /// 0 is shared with ServiceProductsList further down, which makes ToString on a default
        /// value ambiguous between the two names.
        /// </summary>
        [Description("Master Groups")]
        MasterGroups = 0,
        [Description("Masters")]
        Masters = 1,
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
        ProductsByIsInventoryWithParentId = 25,
        [Description("Products By Code with ParentId")]
        ProductsByCodewithParentId = 26,
        /// <summary>
        /// TransportationFeeComponentsByName is 27 and the next member jumps to 29. No member
        /// anywhere in MasterType is 28, so (MasterType)28 is a legal cast whose ToString returns
        /// "28".
        /// </summary>
        [Description("Transportation Fee Components By Name")]
        TransportationFeeComponentsByName =27,
        [Description("Products By Non SerializedNo With ParentId")]
        ProductsByNonSerializedNoWithParentId = 29,
        [Description("Products By PriceList")]
        ProductsByPriceList = 30,
        [Description("Products By Non SerializedNo PriceList")]
        ProductsByNonSerializeNoWithPriceList = 31,
        [Description("Products By Is Non Inventory With ParentId")]
        ProductsByIsNonInventoryWithParentId = 32,
        [Description("Products By Unique Barcodes")]
        ProductsByUniqueBarcodes = 33,
        [Description("Enable Party Wise Products")]
        EnablePartyWiseProducts = 34,
        // The names ListHelper's searches use; the numbers are the ones their comments and the
        // numeric builders (GetInputXElementForTop50MastersBasedOnBranch, GetCommonMstResult) give.
        ServiceProductsList = 0,
        /// <summary>
        /// GoodsProductsList equals Masters (1), so == treats them as the same value. A switch
        /// cannot list both as case labels, because the compiler rejects duplicate case values.
        /// Enum.GetName on a shared value may return either name.
        /// </summary>
        GoodsProductsList = 1,
        MaterialProductsList = 2,
        NonInventoryProductsType = 5,
        InventoryProductsList = 6,
        RetailCustomerList = 7,
        UserWiseBranchesWithoutPrperties = 8,
        /// <summary>
        /// Three names share 9 here: AllMasters, Top50Unit and NonInventoryProductsList. Likewise
        /// AllMasterGroups, Top50Brand and AssetProductsList share 10, and
        /// BothAllMasterGroupsAndMasters, Top50Category and GoodsAndAssetProductsList share 11.
        /// </summary>
        Top50Unit = 9,
        NonInventoryProductsList = 9,
        Top50Brand = 10,
        AssetProductsList = 10,
        Top50Category = 11,
        GoodsAndAssetProductsList = 11,
        Top50MastersAliasMstType = 12,
        Top50ProductsByStaticAndAUBarcodeByCommonMstFormat = 13,
        Top50ProductsByIsFinishedProductByCommonMstFormat = 14,
        Top50ProductsByIsRawMaterialMstFormat = 15,
        Top50ProductsByLocationWiseRawMaterials = 16,
        /// <summary>
        /// Top50ProductsByCode is 17, the same as MastersByCode. ProductsListbySectionId (21)
        /// likewise equals ProductsBySectionId. Passing either name sends the same number.
        /// </summary>
        Top50ProductsByCode = 17,
        Top50ProductsBasedOnProductType = 19,
        ProductsByNonInventoryWithoutRawMaterials = 20,
        ProductsListbySectionId = 21,
        ProductsByIsInventoryWithoutRawMaterials = 25,
        ProductsOfInverntoryORIsNonInventoryByParentId = 32,
        Products = 34,
        // Searches whose number the other ListHelper gives under TalleTor's MasterType: the
        // chart-of-accounts list (Accounts) and the serialized products by parent ids
        // (SerializedProductsWithParentIds; 29, which its case comment names, is
        // ProductsByNonSerializedNoWithParentId in the same switch).
        COAList = 35,
        ProductsBySerializedNosWithParentId = 60,
        /// <summary>
        /// From here on no member has an initializer, so each is one more than the line before.
        /// Account is 60 + 1 = 61, Party 62, and so on down to Accounting4 at 174. Inserting or
        /// removing a member anywhere in this run shifts every value after it.
        /// </summary>
        Account,
        Party,
        Product,
        Master,
        FINANCIAL,
        Branch,
        Transactional,
        Accounts,
        Alias,
        EnterprisewidePartWise,
        TrailBalance,
        GroupWiseCommonMst,
        MstAccount,
        Master1,
        LedgerAccounts,
        SingleField,
        BothGroupsAndMasters,
        AccountLedger,
        MasterAccounts,
        METADATA,
        LEDGER,
        ItemMaster_ByParty,
        PartyAlias,
        NewItemWithZeroStock,
        MasterParties,
        M1MASTER,
        MstPartyAlias,
        ExtraPropertiesMaster,
        Branchwise,
        Active,
        TransWithSearch,
        PartyMaster,
        ParentId,
        PRODUCTALIAS,
        ItemMaster_ByPriceList,
        ItemMaster_ByParentId,
        ItemMaster,
        GlobalItem,
        DebitAccounts,
        /// <summary>
        /// By that counting, Common is 100. These trailing members carry no Description, so a
        /// display-text lookup finds nothing for them.
        /// </summary>
        Common,
        COMPANY,
        ACCOUNTS_GROUP,
        WarehouseGroup,
        WSProduct,
        TransWithPopUp,
        StockRegister,
        PurchaseProduct,
        ProductWithStockAndMills,
        ProductWithStockAndLlProduct,
        ProductWithNonStockAndMills,
        ProductWithNonStockAndLLProduct,
        ProductData,
        /// <summary>
        /// This None is 113, not 0, so it is not default(MasterType).
        /// </summary>
        None,
        MstProductAlias,
        MstProduct,
        MasterArticle,
        MASTERS,
        M13MASTER,
        LedgerAllComboData,
        Ledger,
        HeadBased,
        Group,
        Enterprisewide,
        Customer,
        CommonMstByController,
        CommonMaster,
        CodeAndName,
        CUSTOMER_PARTY_ALIAS,
        CASH_ACCOUNT,
        BranchName,
        BRANCH,
        Account_Master,
        AccountGroup,
        AccountAlias,
        WithoutStockMstData,
        Wholesale,
        UserBranches,
        UnblockedBoth,
        StorageBinsByController,
        StockTransfer,
        ReferedBy,
        ProductsList,
        ProductEntry,
        Plus,
        Parties,
        OtherMasters,
        Organisation,
        Normal,
        MasterBranch,
        M3MASTER,
        JEWELLERY,
        Inventory,
        Header,
        HeadOfAccounts,
        GroupType,
        GroupMaster,
        GroupFilteredCommonMst,
        GENERAL,
        FiscalMst,
        FROM_BRANCH,
        EnumDBPrimaryID,
        EnumDB,
        ENUM,
        Display,
        DataEntry_TrialMaster,
        DNIPProducts,
        CommonMst,
        Branches,
        BranchGroup,
        /// <summary>
        /// Both works out to 170 by position. That is unrelated to the Both members of FinanceType
        /// or BarcodeTypeId, which are separate types with their own numbers.
        /// </summary>
        Both,
        BaseMaster,
        Base,
        AllBranches,
        Accounting4
    }
    //To set masters group of those ParentsId
    public enum MasterTypeGroup
    {
        /// <summary>
        /// Values are contiguous from 1 to 19 with no 0. Each display text is what a description
        /// lookup returns for that number.
        /// </summary>
        [Description("CashAccounts Group")]
        CashAccountsGroup = 1,
        [Description("BankAccounts Group")]
        BankAccountsGroup = 2,
        [Description("CashBankAccounts Group")]
        CashBankAccountsGroup = 3,
        [Description("Bank And OD Accounts Group")]
        BankAndODAccountsGroup = 4,
        [Description("CustomerAccounts Group")]
        CustomerAccountsGroup = 5,
        [Description("SupplierAccounts Group")]
        SupplierAccountsGroup = 6,
        [Description("Parties Group")]
        PartiesGroup = 7,
        [Description("PartiesGroupWithCashBank Accounts")]
        PartiesGroupWithCashBankAccounts = 8,
        [Description("CustomerAccounts With CashBankAccounts")]
        CustomerAccountsWithCashBankAccounts = 9,
        [Description("SupplierAccounts With CashBankAccounts")]
        SupplierAccountsWithCashBankAccounts = 10,
        [Description("PurchaseAccounts Group")]
        PurchaseAccountsGroup = 11,
        [Description("SalesAccounts Group")]
        SalesAccountsGroup = 12,
        [Description("ControlAccounts Group")]
        ControlAccountsGroup = 13,
        [Description("PurchaseAccounts With InventoryGroup")]
        PurchaseAccountsWithInventoryGroup = 14,
        [Description("Accounts Group")]
        AccountsGroup = 15,
        [Description("Accounts With BankOD Group")]
        AccountsWithBankODGroup = 16,
        [Description("NonParties Accounts Group")]
        NonPartiesAccountsGroup = 17,
        [Description("Tax Accounts Group")]
        TaxAccountsGroup = 18,
        [Description("Incomes Accounts Group")]
        IncomesAccountsGroup = 19
    }

    #endregion
    #region Employee master

    //Date Format
    public enum DateFormat
    {
        /// <summary>
        /// Each Description of the first three members is a .NET custom date format string. Inside
        /// it, MM means month and mm would mean minutes, so the case of each letter matters if the
        /// text is passed to DateTime.ToString.
        /// </summary>
        [Description("dd-MM-yyyy")]
        DayMonthYear = 0,
        [Description("MM-dd-yyyy")]
        MonthDayYear = 1,
        [Description("yyyy-MM-dd")]
        YearMonthDay = 2,
        /// <summary>
        /// YYYY_MM_DD, DateWithOutTime and DMY take 3, 4 and 5 by position. They have no
        /// Description, so a format string can be read from the attribute only for 0 to 2.
        /// </summary>
        YYYY_MM_DD,
        DateWithOutTime,
        DMY
    }
    #endregion
    //Instrument type
    public enum InstrumentType
    {
        /// <summary>
        /// Values run 1 to 6 with no 0. An unset instrument type is an unnamed value, not Cash.
        /// </summary>
        [Description("Cash")]
        Cash = 1,
        [Description("Cheque")]
        Cheque = 2,
        [Description("RTGS")]
        RTGS = 3,
        [Description("Debit Card")]
        DebitCard = 4,
        [Description("Credit Card")]
        CreditCard = 5,
        [Description("NEFT")]
        NEFT = 6
    }
    #region Hospitality Enums
    /// <summary>
    /// Each Description repeats its member name, so display text and ToString agree for 1 to 4.
    /// </summary>
    public enum KOTSplit
    { 
        [Description("A")]
        A=1,

        [Description("B")]
        B=2,

        [Description("C")]
        C=3,

        [Description("D")]
        D=4

    }

    /// <summary>
    /// Only two states are named, 1 and 2. A value of 0 is an unnamed status.
    /// </summary>
    public enum KOTProductStatus
    { 
        [Description("Take Up")]
        TakeUp=1,

        [Description("Prepared")]
        Prepared = 2
   
    
    }
    #endregion

    #region Payroll Enums
    //type of employees
    public enum EmployeeType
    {
        /// <summary>
        /// Starts at 1, so an unset EmployeeType is not PermanentEmployee.
        /// </summary>
        [Description("Permanent Employee")]
        PermanentEmployee = 1,
        [Description("Temporary Employee")]
        TemporaryEmployee = 2
    }
    //Basis Type
    public enum BasisType
    {
        /// <summary>
        /// Values 1 to 3, each with display text. A description lookup on 2 gives "Gross Salary".
        /// </summary>
        [Description("Actual Salary")]
        ActualSalary = 1,
        [Description("Gross Salary")]
        GrossSalary = 2,
        [Description("Basic Pay")]
        BasicPay = 3
    }
    //Leave Type
    public enum LeaveType
    {
        /// <summary>
        /// LossOfPay and LeaveWithoutPay take 2 and 3 by position and have no Description. They are
        /// separate values from LOP, so a comparison against LOP does not match them.
        /// </summary>
        [Description("LOP")]
        LOP = 1,
        LossOfPay,
        LeaveWithoutPay
    }
    //Components Type
    public enum ComponentsType
    {
        /// <summary>
        /// Components 1 to 7 carry display text. The members after them are numbered by position
        /// only.
        /// </summary>
        [Description("Basic Pay")]
        BasicPay = 1,
        [Description("ESI")]
        ESI = 2,
        [Description("PF")]
        PF = 3,
        [Description("PT")]
        PT = 4,
        [Description("Adhoc")]
        Adhoc = 5,
        [Description("OT")]
        OT = 6,
        [Description("TDS")]
        TDS = 7,
        /// <summary>
        /// AdhocEarnings is 7 + 1 = 8, and the run continues through EmployeeIT 9, EMPBasic 10,
        /// Provident_Fund 11, Professional_Pursuit 12, Employee_State_Insurance 13, ProfessionalTax
        /// 14 and OverTimePay 15 to Gratuity 16. None of these equals ESI (2), PF (3) or PT (4),
        /// and none has display text.
        /// </summary>
        AdhocEarnings,
        EmployeeIT,
        EMPBasic,
        Provident_Fund,
        Professional_Pursuit,
        Employee_State_Insurance,
        ProfessionalTax,
        OverTimePay,
        Gratuity
    }
    #endregion

    #region Fleet Enums
    //MI Status
    public enum MIStatus
    {
        /// <summary>
        /// The display text "NA/RP" contains a slash, which a C# name cannot hold, so the member is
        /// NA_RP. Looking up by display text and by name therefore uses different strings.
        /// </summary>
        [Description("NA")]
        NA = 1,
        [Description("Pending")]
        Pending = 2,
        [Description("Issued")]
        Issued = 3,
        [Description("NA/RP")]
        NA_RP = 4
    }
    //Fuel Type
    public enum FuelStatus
    {
        /// <summary>
        /// Numeric order is not fuel-level order: OnebyFourth is 3 and ThreebyFourth is 4, both
        /// after Half (2). Sorting by value does not rank by amount of fuel.
        /// </summary>
        [Description("Full")]
        Full = 1,
        [Description("Half")]
        Half = 2,
        [Description("One/Fourth")]
        OnebyFourth = 3,
        [Description("Three/Fourth")]
        ThreebyFourth = 4,
        [Description("Empty")]
        Empty = 5
    }
    //Agreement Status
    public enum AgreementStatus
    {
        /// <summary>
        /// Values 1 to 3. The display text, not the member name, is what a description lookup
        /// returns for each.
        /// </summary>
        [Description("EMI")]
        EMI = 1,
        [Description("Temporary Sieze")]
        TemporarySieze = 2,
        [Description("Permanant Sieze")]
        PermanentSieze = 3
    }
    #endregion

    #region Fabrication Tally ERP optionals

    //marital status
    public enum MaritalStatus
    {
        /// <summary>
        /// Only 1 and 2 are named. This type is distinct from the GeneralEnums member
        /// MaritalStatus, which is just the number 3 of another enum.
        /// </summary>
        [Description("Married")]
        Married = 1,
        [Description("UnMarried")]
        UnMarried = 2
    }
    #endregion
    #region Allocate and Purchase Order enums

    //Allocate completed status
    public enum AllocateJobWork
    {
        /// <summary>
        /// The single member is 2. Values 0 and 1 are legal casts that name nothing here.
        /// </summary>
        [Description("Completed")]
        completed = 2
    }
    #endregion
    //Send information column type
    public enum ColumnType
    {
        /// <summary>
        /// Values start at 2, so 0 and 1 name no column type.
        /// </summary>
        [Description("Int")]
        Int = 2,
        [Description("Amount")]
        Amount = 3,
        [Description("Qty")]
        Qty=4,
        [Description("Rate")]
        Rate=5
    }
    // Licence module codes, as ListHelper.GetModuleList maps them to module names.
    public enum ModuleType
    {
        /// <summary>
        /// Codes are not contiguous: 13, 20, 21 and others have no name, so casting such a code
        /// gives an unnamed ModuleType, which Enum.IsDefined can detect. Several families take four
        /// consecutive codes. For example, HotelRooms is 34, with Accounting 35, with Finance 36,
        /// and with both 37.
        /// </summary>
        Accounting = 11, AccountingFinance = 12, Retail = 14, RetailFinance = 15,
        Education = 16, EducationAccounting = 17, EducationFinance = 18, EducationAccountingFinance = 19,
        AutoShowroom = 22, AutoShowroomFinance = 23,
        AutoService = 24, AutoServiceAccounting = 25, AutoServiceFinance = 26, AutoServiceAccountingFinance = 27,
        AutoShowroomAutoService = 28, AutoShowroomAutoServiceAccounting = 29, AutoShowroomAutoServiceFinance = 30, AutoShowroomAutoServiceAccountingFinance = 31,
        HotelRooms = 34, HotelRoomsAccounting = 35, HotelRoomsFinance = 36, HotelRoomsAccountingFinance = 37,
        HotelRestaurant = 40, HotelRestaurantAccounting = 41, HotelRestaurantFinance = 42, HotelRestaurantAccountingFinance = 43,
        HotelRoomsRestaurant = 44, HotelRoomsRestaurantAccounting = 45, HotelRoomsRestaurantFinance = 46, HotelRoomsRestaurantAccountingFinance = 47,
        SuperMarket = 50, SuperMarketFinance = 51,
        Production = 70, ProductionFinance = 71, ProductionTracking = 74, ProductionTrackingFinance = 75,
        /// <summary>
        /// The codes from 80 to 88 are contiguous, one name each. These short names are used as
        /// they stand.
        /// </summary>
        Financing = 80, ChitFunds = 81, Payroll = 82, Parking = 83, ECM = 84, CTM = 85, TMS = 86, WealthManagement = 87, PMS = 88
    }
    // The GroupId that a product search sends for inventory (1) or non-inventory (0) products, as
    // the numeric builders of ListHelper send it.
    public enum GroupTypeId { NonInventory = 0, Common = 0, Inventory = 1 }
    // The GroupId of a product search: goods (0) or services (1).
    public enum ItemGroupId { Goods = 0, Service = 1 }
    // The IsInventory flag of a product search.
    public enum ItemInventoryTypeId { No = 0, Yes = 1 }
    // How a restaurant bill is settled: the tab of its ledger rows and the FinanceTypeId of its
    // cash, card and cheque rows (the code gives no values: numbered in order).
    public enum TenderType { Cash = 1, Card = 2, Cheque = 3 }
    /// <summary>
    /// This type has the same names and numbers as TenderType but is a separate type. Moving
    /// between the two needs a cast through int: (FinanceTypeTypeId)(int)TenderType.Card gives
    /// FinanceTypeTypeId.Card, value 2.
    /// </summary>
    public enum FinanceTypeTypeId { Cash = 1, Card = 2, Cheque = 3 }
    // The PendingItemId flag of a bill's pending row, as YesOrNo.
    public enum ProductPendingItemYesOrNo { PendingItemNo = 0, PendingItemYes = 1 }
    // The lists ListHelperForEnum gives for a dropdown that no master table holds (the code
    // gives no values: numbered in order).
    public enum GeneralEnums { IsSerialNoProduct = 1, StateMaster = 2, MaritalStatus = 3 }
    #endregion
}
