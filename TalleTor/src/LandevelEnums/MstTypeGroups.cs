/*
 * Numbers the kinds of master record and the groupings of account kinds, and gives most members a
 * label read through System.ComponentModel's DescriptionAttribute. The explicit values fall into
 * bands: 101 to 117, 1000 to 1040, 1101 to 1967, 9901 to 9970, and the ECM kinds above one
 * million. After GSTRegType comes a long tail of members with no value and no label; each takes
 * one more than the member before it, from Product at 1968 to AccAllEntity at 2120. The last
 * member reuses an existing value rather than adding a new one.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Values below 1000 (101 to 117) are groupings that combine several account or record kinds;
    /// values from 1000 up name a single kind of master record.
    /// </summary>
    public enum MstTypeGroups
    {
        /// <summary>
        /// The number itself is the identity, so renumbering a member changes what any value
        /// already kept outside the code refers to.
        /// </summary>
        [Description("Bank Accounts Group")]
        BankAccountsGroup = 101,
        /// <summary>
        /// CashBankAccountsGroup and BankCashAccountsGroup carry the same words in a different
        /// order yet are separate values, 102 and 103.
        /// </summary>
        [Description("Cash And Bank Accounts Group")]
        CashBankAccountsGroup = 102,
        [Description("Bank And Cash Accounts Group")]
        BankCashAccountsGroup = 103,
        /// <summary>
        /// PartiesGroup (104) and PartiesGroupWithCashBankAccounts (105) are distinct values. A
        /// grouping that adds cash and bank accounts is a member of its own, not PartiesGroup
        /// combined with another value.
        /// </summary>
        [Description("Parties Group")]
        PartiesGroup = 104,
        [Description("Parties Group With Cash And Bank Accounts")]
        PartiesGroupWithCashBankAccounts = 105,
        [Description("Customer Accounts With Cash And Bank Accounts")]
        CustomerAccountsWithCashBankAccounts = 106,
        [Description("Supplier Accounts With Cash And Bank Accounts")]
        SupplierAccountsWithCashBankAccounts = 107,
        [Description("Control Accounts Group")]
        ControlAccountsGroup = 108,
        [Description("Purchase Accounts With Inventory Group")]
        PurchaseAccountsWithInventoryGroup = 109,
        [Description("Accounts Group")]
        AccountsGroup = 110,
        /// <summary>
        /// AccountsWithBankODGroup (111) is a grouping, while BankODAccounts (1040) is the single
        /// kind whose name it shares.
        /// </summary>
        [Description("Accounts With Bank OD Group")]
        AccountsWithBankODGroup = 111,
        [Description("NonParties Accounts Group")]
        NonPartiesAccountsGroup = 112,
        [Description("Tax Accounts Group")]
        TaxAccountsGroup = 113,
        [Description("Incomes Accounts Group")]
        IncomesAccountsGroup = 114,
        [Description("Doctors Group")]
        DoctorsGroup = 115,
        /// <summary>
        /// ProfitAndLossGroup (116) is a grouping, and ProfitandLossAppropriation (1035) is a
        /// separate single kind whose name differs only in the case of "and".
        /// </summary>
        [Description("Profit And Loss Group")]
        ProfitAndLossGroup = 116,
        /// <summary>
        /// The label "AllBranches" has no space, unlike most labels in this enum; any screen
        /// showing Description text shows it as written.
        /// </summary>
        [Description("AllBranches")]
        AllBranches = 117,
        /// <summary>
        /// ControlAccounts (1000) is a single kind, while ControlAccountsGroup (108) is a grouping;
        /// the two must not be used in place of each other.
        /// </summary>
        [Description("Control Accounts")]
        ControlAccounts = 1000,
        [Description("Customer Accounts")]
        CustomerAccounts = 1003,
        [Description("Supplier Accounts")]
        SupplierAccounts = 1004,
        /// <summary>
        /// CashAccounts (1005) differs from CashAccount in the implicit tail, which is 1999, and
        /// from Cash (1983) and CASH (2001).
        /// </summary>
        [Description("Cash Accounts")]
        CashAccounts = 1005,
        [Description("Bank Accounts")]
        BankAccounts = 1006,
        [Description("Sales Accounts")]
        SalesAccounts = 1007,
        [Description("Purchase Accounts")]
        PurchaseAccounts = 1008,
        [Description("Suspense Accounts")]
        SuspenseAccounts = 1009,
        /// <summary>
        /// The account kinds run from 1000 to 1040 with gaps (1001, 1002 and 1016 to 1020 among
        /// them). A number inside that band is therefore not always a member.
        /// </summary>
        [Description("Liabilities")]
        Liabilities = 1010,
        [Description("Assets")]
        Assets = 1011,
        [Description("Incomes")]
        Incomes = 1012,
        [Description("Other Incomes")]
        OtherIncomes = 1013,
        [Description("Expenses")]
        Expenses = 1014,
        [Description("Other Expenses")]
        OtherExpenses = 1015,
        [Description("Opening Stock Assets")]
        OpeningStockAssets = 1021,
        [Description("Closing Stock Assets")]
        ClosingStockAssets = 1024,
        [Description("Stock Accounts")]
        StockAccounts = 1025,
        [Description("Opening Stock Trading")]
        OpeningStockTrading = 1027,
        [Description("Closing Stock Trading")]
        ClosingStockTrading = 1030,
        [Description("Profit and Loss Appropriation")]
        ProfitandLossAppropriation = 1035,
        [Description("Bank OD Accounts")]
        BankODAccounts = 1040,
        /// <summary>
        /// Branches at 1101 opens the next band. No member uses 1041 to 1100.
        /// </summary>
        [Description("Branches")]
        Branches = 1101,
        [Description("Locations")]
        Locations = 1102,
        [Description("Price Lists")]
        PriceLists = 1104,
        /// <summary>
        /// The alias Vouchertype at the end of the enum shares this value, 1105. VoucherType in the
        /// implicit tail is a different value, 1973, and VoucherTypeGroup is 2031.
        /// </summary>
        [Description("Voucher Types")]
        VoucherTypes = 1105,
        [Description("Executives")]
        Executives = 1106,
        [Description("Tax Classes")]
        TaxClasses = 1107,
        [Description("Tax Rates")]
        TaxRates = 1108,
        [Description("Departments")]
        Departments = 1109,
        [Description("Divisions")]
        Divisions = 1110,
        [Description("Cost Centres")]
        CostCentres = 1113,
        [Description("Reasons")]
        Reasons = 1116,
        /// <summary>
        /// Products (1119) is separate from Product (1968), PRODUCT (1994) and ProductLIst (2009),
        /// all of which sit in the implicit tail.
        /// </summary>
        [Description("Products")]
        Products = 1119,
        [Description("Units")]
        Units = 1120,
        [Description("Product Brands")]
        ProductBrands = 1121,
        [Description("Product Categories")]
        ProductCategories = 1123,
        [Description("Product Sub Categories")]
        ProductSubCategories = 1124,
        [Description("Product Types")]
        ProductTypes = 1125,
        [Description("Product Sub Types")]
        ProductSubTypes = 1126,
        [Description("Product Styles")]
        ProductStyles = 1127,
        [Description("Product Variants")]
        ProductVariants = 1130,
        [Description("Product Colors")]
        ProductColors = 1133,
        [Description("Product Sizes")]
        ProductSizes = 1136,
        [Description("Product Size Sets")]
        ProductSizeSets = 1137,
        [Description("Conversion Process")]
        ConversionProcess = 1139,
        [Description("Racks")]
        Racks = 1141,
        [Description("Branch Zones")]
        BranchZones = 1145,
        [Description("Storage Bin Types")]
        StorageBinTypes = 1146,
        [Description("Storage Bins")]
        StorageBins = 1147,
        /// <summary>
        /// The member name reads FiancialYear while its label reads "Financial Year"; code matching
        /// by name must use the member name as it stands.
        /// </summary>
        [Description("Financial Year")]
        FiancialYear = 1148,
        [Description("Designation")]
        Designation = 1155,
        [Description("Document Structures")]
        DocumentStructures = 1171,
        [Description("General Shifts")]
        GeneralShifts = 1175,
        [Description("Agents")]
        Agents = 1181,
        [Description("Transporters")]
        Transporters = 1182,
        [Description("Currencies")]
        Currencies = 1187,
        [Description("ExchangeRate Types")]
        ExchangeRateTypes = 1188,
        /// <summary>
        /// TaxTypes (1191) is its own record kind, apart from TaxClasses (1107) and TaxRates
        /// (1108). Its label has no space between the words, like "ExamTypes" and "VisaTypes".
        /// </summary>
        [Description("TaxTypes")]
        TaxTypes = 1191,
        [Description("Genders")]
        Genders = 1192,
        /// <summary>
        /// Months here is a record-kind value of 1193, unrelated to the Months enum whose values
        /// run 1 to 12.
        /// </summary>
        [Description("Months")]
        Months = 1193,
        [Description("Disc Structures")]
        DiscStructures = 1196,
        [Description("Coupons")]
        Coupons = 1197,
        [Description("Pay Modes")]
        PayModes = 1198,
        [Description("Gift Vouchers")]
        GiftVouchers = 1199,
        /// <summary>
        /// From State at 1610 the values jump over 1200 to 1609, none of which any member uses. The
        /// entries from 1616 to 1661 follow.
        /// </summary>
        [Description("State")]
        State = 1610,
        [Description("City")]
        City = 1611,
        [Description("Area")]
        Area = 1613,
        [Description("Institute Types")]
        InstituteTypes = 1616,
        [Description("Institute Mediums")]
        InstituteMediums = 1618,
        [Description("Academic Periods")]
        AcademicPeriods = 1622,
        [Description("Academic Terms")]
        AcademicTerms = 1623,
        [Description("Academic Years")]
        AcademicYears = 1624,
        [Description("Fee Components")]
        FeeComponents = 1626,
        [Description("Fee Structures")]
        FeeStructures = 1628,
        [Description("Subject Types")]
        SubjectTypes = 1630,
        [Description("Subjects")]
        Subjects = 1631,
        [Description("ExamTypes")]
        ExamTypes = 1633,
        [Description("Exams")]
        Exams = 1634,
        [Description("Sections")]
        Sections = 1636,
        [Description("Classes")]
        Classes = 1638,
        [Description("Class Periods")]
        ClassPeriods = 1640,
        [Description("Room Numbers")]
        RoomNumbers = 1642,
        [Description("EduMgmt Holiday Lists")]
        EduMgmtHolidayLists = 1644,
        /// <summary>
        /// Teachers (1646) and Staff (1647) are separate kinds from Employees (1734), which sits
        /// among the entries from 1702 to 1743.
        /// </summary>
        [Description("Teachers")]
        Teachers = 1646,
        [Description("Staff")]
        Staff = 1647,
        [Description("Document Types")]
        DocumentTypes = 1648,
        [Description("Admission Types")]
        AdmissionTypes = 1649,
        [Description("Castes")]
        Castes = 1650,
        [Description("Students")]
        Students = 1653,
        [Description("Subject Groups")]
        SubjectGroups = 1655,
        [Description("Specialisations")]
        Specialisations = 1656,
        [Description("Admission Quota Types")]
        AdmissionQuotaTypes = 1657,
        [Description("Routes")]
        Routes = 1658,
        [Description("Marks Grades")]
        MarksGrades = 1659,
        [Description("Late Fee Structures")]
        LateFeeStructures = 1660,
        [Description("Marks Grade Structures")]
        MarksGradeStructures = 1661,
        [Description("Sales Commission Structure")]
        SalesCommissionStructure = 1671,
        [Description("Scheme Definitions")]
        SchemeDefinitions = 1673,
        [Description("Barcode Policy")]
        BarcodePolicy = 1685,
        [Description("Grades")]
        Grades = 1690,
        [Description("Stages")]
        Stages = 1692,
        /// <summary>
        /// PayrollDepartments (1726) and PayrollDesignations (1730) further on are different values
        /// from Departments (1109) and Designation (1155).
        /// </summary>
        [Description("Pay LocationTypes")]
        PayLocationTypes = 1702,
        [Description("Pay Locations")]
        PayLocations = 1703,
        [Description("Payroll Periodicities")]
        PayrollPeriodicities = 1705,
        [Description("Pay Periods")]
        PayPeriods = 1706,
        [Description("Payroll Years")]
        PayrollYears = 1707,
        [Description("Holiday Lists")]
        HolidayLists = 1709,
        [Description("Attendance Types")]
        AttendanceTypes = 1712,
        [Description("Shifts")]
        Shifts = 1713,
        [Description("Leave Types")]
        LeaveTypes = 1716,
        [Description("Leave Entitlements")]
        LeaveEntitlements = 1717,
        [Description("Pay ComponentTypes")]
        PayComponentTypes = 1721,
        [Description("Pay Components")]
        PayComponents = 1722,
        [Description("Pay Structures")]
        PayStructures = 1723,
        [Description("Payroll Departments")]
        PayrollDepartments = 1726,
        [Description("Payroll Designations")]
        PayrollDesignations = 1730,
        [Description("Employment Types")]
        EmploymentTypes = 1732,
        [Description("Employee Types")]
        EmployeeTypes = 1733,
        /// <summary>
        /// Employees is 1734, while Employee in the implicit tail is 2087, and MstRoleId.Employee
        /// is 103 in its own enum.
        /// </summary>
        [Description("Employees")]
        Employees = 1734,
        [Description("Loan Types")]
        LoanTypes = 1740,
        [Description("Advance Types")]
        AdvanceTypes = 1741,
        [Description("VisaTypes")]
        VisaTypes = 1742,
        [Description("Gratuity Types")]
        GratuityTypes = 1743,
        [Description("Hotel Sections")]
        HotelSections = 1754,
        [Description("Tables")]
        Tables = 1755,
        [Description("Waiters")]
        Waiters = 1756,
        [Description("Captains")]
        Captains = 1757,
        [Description("Occupancy Types")]
        OccupancyTypes = 1762,
        [Description("Hotel Room Types")]
        HotelRoomTypes = 1764,
        /// <summary>
        /// HotelRooms here is 1765 and is a different enum from Module.HotelRooms, which is 34; the
        /// shared name does not share a value.
        /// </summary>
        [Description("Hotel Rooms")]
        HotelRooms = 1765,
        [Description("Hotel Floors")]
        HotelFloors = 1767,
        [Description("Hotel Document Types")]
        HotelDocumentTypes = 1769,
        [Description("Room Planning")]
        RoomPlanning = 1773,
        /// <summary>
        /// The HSP entries run from 1805 to 1845, with Operations (1823), InvestigationPackages
        /// (1824) and Insurances (1827) among them. HSPDoctors (1810) is a single kind, while
        /// DoctorsGroup (115) is a grouping.
        /// </summary>
        [Description("HSP Patients")]
        HSPPatients = 1805,
        [Description("HSP Doctors")]
        HSPDoctors = 1810,
        [Description("HSP Referal Doctors")]
        HSPReferalDoctors = 1811,
        [Description("HSP Diseases")]
        HSPDiseases = 1815,
        [Description("HSP Medicines")]
        HSPMedicines = 1818,
        [Description("HSP Investigations")]
        HSPInvestigations = 1820,
        [Description("HSP Charges")]
        HSPCharges = 1821,
        [Description("HSP Services")]
        HSPServices = 1822,
        [Description("Operations")]
        Operations = 1823,
        [Description("Investigation Packages")]
        InvestigationPackages = 1824,
        [Description("HSP Departments")]
        HSPDepartments = 1825,
        [Description("Insurances")]
        Insurances = 1827,
        [Description("HSP Specializations")]
        HSPSpecializations = 1828,
        [Description("HSP Designations")]
        HSPDesignations = 1830,
        [Description("HSP Document Types")]
        HSPDocumentTypes = 1838,
        [Description("HSP Rooms")]
        HSPRooms = 1840,
        [Description("HSP Room Types")]
        HSPRoomTypes = 1841,
        [Description("HSP Beds")]
        HSPBeds = 1843,
        [Description("HSP Wards")]
        HSPWards = 1845,
        [Description("Workers")]
        Workers = 1883,
        /// <summary>
        /// Items (1885) is separate from ItemMaster in the implicit tail, which is 2013.
        /// </summary>
        [Description("Items")]
        Items = 1885,
        [Description("Job Works")]
        JobWorks = 1887,
        [Description("MemberInfo")]
        MemberInfo = 1890,
        [Description("Chit Names")]
        ChitNames = 1891,
        [Description("Finance Type")]
        FinanceType = 1892,
        /// <summary>
        /// Budget here is 1902, while Module.Budget is 87; the two enums number things
        /// independently.
        /// </summary>
        [Description("Budget")]
        Budget = 1902,
        [Description("Tasks")]
        Tasks = 1926,
        [Description("Score")]
        Score = 1928,
        [Description("Incentives")]
        Incentives = 1930,
        /// <summary>
        /// VehicleModels, VehicleTypes and Vehicles hold the consecutive values 1940 to 1942, so a
        /// kind placed between them would need a number outside that run.
        /// </summary>
        [Description("Vehicle Models")]
        VehicleModels = 1940,
        [Description("Vehicle Types")]
        VehicleTypes = 1941,
        [Description("Vehicles")]
        Vehicles = 1942,
        [Description("Complaints")]
        Complaints = 1952,
        [Description("Claims")]
        Claims = 1955,
        [Description("Service Executives")]
        ServiceExecutives = 1958,
        /// <summary>
        /// Users and UserRoles sit at 9901 and 9902, far above the other record kinds, so range
        /// checks on 1000 to 1999 leave them out.
        /// </summary>
        [Description("Users")]
        Users = 9901,
        /// <summary>
        /// UserRoles (9902) is separate from Roles in the implicit tail, which is 2007.
        /// </summary>
        [Description("User Roles")]
        UserRoles = 9902,
        /// <summary>
        /// SMSURI at 9970 likewise falls outside the 1000 to 1999 band of most record kinds.
        /// </summary>
        [Description("SMS URI")]
        SMSURI = 9970,
        /// <summary>
        /// The ECM kinds start at 1000102, seven digits, well above every other value; they still
        /// fit in the default int underlying type, which holds up to 2147483647.
        /// </summary>
        [Description("ECM Acadamic Years")]
        ECMAcadamicYears = 1000102,
        [Description("ECM Courses")]
        ECMCourses = 1000104,
        [Description("ECM Students")]
        ECMStudents = 1000106,
        [Description("ECM Document Types")]
        ECMDocumentTypes = 1000108,
        [Description("ECM Admission Types")]
        ECMAdmissionTypes = 1000110,
        [Description("ECM Castes")]
        ECMCastes = 1000112,
        [Description("ECM Countries")]
        ECMCountries = 1000114,
        [Description("ECM Universities")]
        ECMUniversities = 1000116,
        [Description("ECM Medium Of Instructions")]
        ECMMediumOfInstructions = 1000118,
        [Description("ECM Joining Years")]
        ECMJoiningYears = 1000120,
        /// <summary>
        /// ECMFeeComponents is 1000124. The ECM values otherwise step by two, and 1000122 is left
        /// unused.
        /// </summary>
        [Description("ECM Fee Components")]
        ECMFeeComponents = 1000124,
        [Description("ECM Fee Structures")]
        ECMFeeStructures = 1000126,
        /// <summary>
        /// GSTRegType (1967) comes after the ECM entries in source order but is numerically lower,
        /// so source order does not follow numeric order here.
        /// </summary>
        [Description("GST TaxPayer Type")]
        GSTRegType = 1967,
        /// <summary>
        /// Product has no explicit value, so it takes GSTRegType plus one, 1968, and every later
        /// member without a value counts on from there. Inserting, removing or reordering any
        /// member from here to AccAllEntity shifts the value of every member that follows it. None
        /// of these members carries a Description.
        /// </summary>
        Product,
        /// <summary>
        /// Accounts is 1969. It is not AccountsGroup (110) and not Account, which comes further
        /// down at 1980.
        /// </summary>
        Accounts,
        Branch,
        Location,
        StorageBin,
        VoucherType,
        TaxClass,
        Executive,
        PriceList,
        Supplier,
        Party,
        BCSize,
        Account,
        SchemeOffers,
        CashAtBank,
        /// <summary>
        /// Cash (1983) and CASH (2001) differ only in letter case yet are separate values. The same
        /// holds for Bank (2115) and BANK (1987), Category (1998) and CATEGORY (2103), and Product
        /// (1968) and PRODUCT (1994).
        /// </summary>
        Cash,
        Cards,
        CYRARELBank,
        BankAccount,
        BANK,
        TaxAccounts,
        /// <summary>
        /// SundryDebtors here is 1989, while MstRoleId.SundryDebtors is 106. SundryCreditors (1990)
        /// and Sundry_Creditors (2037) are also two separate values.
        /// </summary>
        SundryDebtors,
        SundryCreditors,
        /// <summary>
        /// SalesAccount (1991), SALESACCOUNT (1993), SalesLedgers (2006), SalesAcc (2042) and
        /// SalesAC (2043) are all separate values.
        /// </summary>
        SalesAccount,
        SIZES,
        SALESACCOUNT,
        PRODUCT,
        LedgerGroupTaxation,
        FinAccountBalanceSheet,
        Color,
        Category,
        CashAccount,
        CGSTAccount,
        CASH,
        Brand,
        TransitBin,
        Size,
        SampleProduct,
        SalesLedgers,
        Roles,
        PurchaseAccountsGroup,
        ProductLIst,
        ProductCustomer,
        ParentAccounts,
        LedgerGroupExpense,
        ItemMaster,
        FProducts,
        FINANCIER,
        Customer,
        Colour,
        ChargesAccount,
        Categories,
        CashBank,
        CardAccount,
        Brands,
        BankCashAccounts,
        BCType,
        BCSubCategory,
        BCColour,
        BCCategory,
        BCBrand,
        BANKSACCOUNT,
        YesNo,
        VoucherTypeGroup,
        TradePartyAssets,
        TaxClassifications,
        TaxClassification,
        TaxApply,
        SupplierGroup,
        Sundry_Creditors,
        StorageBinLocationsList,
        SessionType,
        SalesMethod,
        SalesGroup,
        SalesAcc,
        SalesAC,
        Sales,
        SUBCATEGORY,
        SM_PurchaseACGroup,
        SL,
        SC,
        RTaxClass,
        RRPPRICELISTSALES,
        Purchases,
        PurchaseReturnAccountsGroup,
        PurchaseGroup,
        PurchaseAcc,
        Purchase,
        ProductType,
        ProductSubCategory,
        ProductSize,
        ProductColour,
        ProductCategory,
        ProductBrand,
        PriceListGroup,
        PartyGroup,
        PartyAccount,
        Parties,
        PURCHASE,
        PURAccount,
        PRICELIST,
        PERSON,
        OtherAccounts,
        MasterAccounts,
        LocationsList,
        LinkedBranch,
        /// <summary>
        /// Legers (2074), Ledgers (2075) and Ledger (2076) are three consecutive values.
        /// MstRoleId.Ledger is 111 in its own enum.
        /// </summary>
        Legers,
        Ledgers,
        Ledger,
        LOCATION,
        JwelleryPriceListEntry,
        JwelleryLocationsEntry,
        Jewl_Stones,
        Jewl_Rack,
        Jewl_Location,
        GENTYPES,
        GENMASTERS,
        ExpenseAccount,
        ExecutiveList,
        Employee,
        Debtors,
        Debtor,
        DISCSTRUCTURE,
        DEBTORS,
        Customers,
        Creditors,
        ConvAccounts,
        ContraAcc,
        ColorTag,
        Client,
        CYRARELCashBook,
        CYRARELCashAccounts,
        CYRARELBillDisAccounts,
        COLOURS,
        CL,
        CATEGORY,
        CASHACCOUNTSALESRETURN,
        CASHACCOUNTSALES,
        BranchesList,
        BranchWithoutAll,
        BranchLocations,
        BranchList,
        /// <summary>
        /// Branch100 takes its value, 2110, from its position; the digits in its name are not its
        /// value.
        /// </summary>
        Branch100,
        Bins,
        Bin,
        BillDisc,
        BaseSize,
        Bank,
        BIN,
        AssignProductRack,
        AccountType,
        AccountNos,
        /// <summary>
        /// AccAllEntity holds the last implicit value, 2120. No implicit value from 1968 to 2120
        /// collides with an explicit one, since the next explicit value above 1967 is 9901.
        /// </summary>
        AccAllEntity,
        /// <summary>
        /// Vouchertype is an alias that takes VoucherTypes's value, 1105, so the two compare equal.
        /// Because two names share one value, Enum.GetName and ToString may return either name for
        /// 1105.
        /// </summary>
        Vouchertype = VoucherTypes
    }
}
