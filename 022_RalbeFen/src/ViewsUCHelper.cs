using TalleTor;
using RalbeFen.AutoModule;
using RalbeFen.CloakRoomAndLocker;
using RalbeFen.CloakRoomAndLocker.Reports;
using RalbeFen.LandevelDynamicReports;
using RalbeFen.LandevelDynamicReports.HospitalManagementReports;
using RalbeFen.LandevelDynamicReports.Production;
using RalbeFen.HospitalManagement;
using RalbeFen.Masters;
using RalbeFen.Production;
using RalbeFen.Reports;
using RalbeFen.Reports.StockLedgerReports;
using RalbeFen.Reports.TaxReports;
using RalbeFen.Retail;
using RalbeFen.Tools;
using RalbeFen.Transactions;
using System;
using System.Linq;

namespace RalbeFen
{
    public class ViewsUCHelper
    {

        /// <summary>
        /// Maps a menu entry to the screen it opens and builds a new control on every call, so
        /// callers never share instances. It never returns null: unknown ids get an empty
        /// UserControl. Id 9957 starts the backup scheduler as a side effect and also returns an
        /// empty UserControl.
        /// </summary>
        public System.Windows.Controls.UserControl GetUCData(TalleTor.Constants.LandevelMenuItemData userMenuItemData)
        {
            // The id used for the lookup is chosen by priority. UserReportId wins over
            // BaseMenuItemId, which wins over MenuItemId.
            int menuItemId = userMenuItemData.MenuItemId;
            // A positive BaseMenuItemId makes the entry open its base screen. For example,
            // MenuItemId 5000 with BaseMenuItemId 2130 opens the 2130 screen. Screens still
            // receive the whole userMenuItemData, so they can tell which entry was picked.
            if(userMenuItemData.BaseMenuItemId > 0)
            {
                menuItemId = userMenuItemData.BaseMenuItemId;
            }
            // This check runs after the base-id check, so a user report overrides both earlier
            // ids. The UserReports flag alone is not enough: UserReportId must also be above zero.
            // For example, UserReports true with UserReportId 0 keeps the id chosen so far.
            if (userMenuItemData.UserReports && userMenuItemData.UserReportId > 0)
                menuItemId = userMenuItemData.UserReportId;
            // Case order does not matter, because every id appears once and each case returns.
            // Adding an id that already exists will not compile, so check for duplicates before
            // adding one.
            switch (menuItemId)
            {
                // Masters
                case 1002:
                    // Screens built without userMenuItemData get no menu context. Screens built
                    // with it receive the entry as picked, not the resolved id.
                    return new RalbeFen.Masters.AccountsMastersUC();
                case 1003:
                    return new RalbeFen.Masters.CustomerAccountsNewUC();
                case 1004:
                    return new RalbeFen.Masters.SupplierAccounts();
                case 1005:
                    return new RalbeFen.Masters.CashAccounts();
                case 1006:
                    return new RalbeFen.Masters.BankAccounts();
                case 1007:
                    return new RalbeFen.Masters.SalesAccounts();
                case 1008:
                    return new RalbeFen.Masters.PurchaseAccounts();
                case 1101:
                    return new RalbeFen.Masters.BranchesUC();
                case 1102:
                    return new RalbeFen.Masters.LocationsUC();
                case 1104:
                    return new RalbeFen.Masters.PriceLists();
                case 1105:
                    return new RalbeFen.Masters.MstVoucherTypesUC();
                case 1106:
                    return new RalbeFen.Masters.MstExecutiveUC();
                case 1107:
                    return new RalbeFen.Masters.TaxClasses();
                case 1108:
                    return new RalbeFen.Masters.TaxRates();
                case 1181:
                    return new RalbeFen.Masters.Agents();
                case 1182:
                    return new RalbeFen.Masters.Transporters();
                case 1191:
                    return new RalbeFen.Masters.TaxTypeUC();
                case 1110:
                    return new RalbeFen.Masters.Divisions();
                case 1943:
                    return new RalbeFen.Masters.EnquiryLevels();
                case 1113:
                    return new RalbeFen.Masters.CostCenters();
                case 1116:
                    return new RalbeFen.Masters.Reasons();
                case 1119:
                    return new RalbeFen.Masters.ProductsMst();
                case 1120:
                    return new RalbeFen.Masters.Units();
                case 1121:
                    return new RalbeFen.Masters.ProductBrands();
                case 1123:
                    return new RalbeFen.Masters.ProductCategories();
                case 1124:
                    // The EnableECommerce login option is read each time the screen opens.
                    // Changing it during a session changes which sub-category screen the next open
                    // gets.
                    if (TalleTor.Constants.LoginUserOptions.EnableECommerce)
                        return new ProductSubCategoriesUC();
                    return new RalbeFen.Masters.ProductSubCategories();
                case 1125:
                    // The same EnableECommerce switch chooses the product type screen, so both
                    // screens follow one option.
                    if (TalleTor.Constants.LoginUserOptions.EnableECommerce)
                        return new ProductTypesUC();
                    return new RalbeFen.Masters.ProductTypes();
                case 1126:
                    return new RalbeFen.Masters.ProductSubTypes();
                case 1127:
                    return new RalbeFen.Masters.ProductStyles();
                case 1130:
                    return new RalbeFen.Masters.ProductVariants();
                case 1133:
                    return new RalbeFen.Masters.ProductColors();
                case 1136:
                    return new SizeNew();
                case 1137:
                    return new RalbeFen.Masters.SizeSetMst();
                case 1139:
                    return new RalbeFen.Masters.ConversionProcessUC();
                case 1141:
                    return new RalbeFen.Masters.RackMaster();
                case 1143:
                    return new ProductEANandPLUGenerationMst();
                case 1187:
                    return new CurrencyMst();
                case 1188:
                    return new RalbeFen.Masters.ExchangeRateTypes();
                case 1192:
                    // This screen and the report below it take the menu data. The other master
                    // screens here take no arguments.
                    return new RalbeFen.Masters.SetPricesUC(userMenuItemData);
                case 1194:
                    return new SetPricesReportNewUC(userMenuItemData);
                case 1175:
                    return new RalbeFen.Masters.ShiftsMasterUC();
                case 1196:
                    return new DiscStructureMstUC();
                case 1197:
                    return new CouponsMstUC();
                case 1198:
                    return new RalbeFen.Masters.PayModes();
                case 1199:
                    return new GiftVouchersMstUC();
                case 1222:
                    return new SalesPriceMarkUpMarkDownUC(userMenuItemData);
                case 1892:
                    return new MstFinanceType();
                case 1145:
                    return new RalbeFen.Masters.BranchZonesMst();
                case 1147:
                    return new RalbeFen.Masters.StorageBinsMst();
                case 1171:
                    return new RalbeFen.Masters.DocumentsStructure();
                #region Importing
                case 1565:
                    return new ItemsMst();
                case 1566:
                    return new EANorPLUGenerationMst();
                case 1567:
                    return new ImportItemsMasterNewUC();
                case 1568:
                    return new ImportEANorPLUGenerationMst();
                case 1569:
                    return new ImportItemRatesUC();
                #endregion
                case 1570:
                    return new SchemesAndOffersUC();
                case 1571:
                    return new RalbeFen.Masters.SchemesAndIncentivesUC(userMenuItemData);
                case 1610:
                    return new StateBaseMst();
                case 1611:
                    return new CityUC();
                case 1613:
                    return new AreaUC();
                case 1616:
                    return new InstituteTypeBaseMst();
                case 1618:
                    return new InstituteMediumBaseMst();
                case 1620:
                    return new InstituteProfileUC();
                case 1624:
                    return new AcademicYearUC();
                case 1626:
                    return new FeeComponentUC();
                case 1628:
                    return new FeeStructureUC();
                case 1630:
                    return new SubjectsTypeUC();
                case 1631:
                    return new SubjectsUC();
                case 1634:
                    return new ExamsBaseMst();
                case 1644:
                    return new HolidayListsUC();
                case 1646:
                    return new TeachersMaster();
                case 1647:
                    return new RalbeFen.Masters.StaffMst();
                case 1650:
                    return new CasteBaseMst();
                case 1633:
                    return new ExamTypesBaseMst();
                case 1636:
                    return new SectionBaseMst();
                case 1638:
                    return new ClassMaster();
                case 1653:
                    return new Student();
                case 1659:
                    return new MarksGradeBaseMst();
                case 1648:
                    return new DocumentType();
                case 1649:
                    return new AdmissionType();
                case 1661:
                    return new MarksGradeStructureUC();
                case 1673: return new SchemesMstUC();
                case 1675: return new LoyalityPointsDefinationUC(userMenuItemData);
                case 1677: return new LoyalityCardIssueMstUC(userMenuItemData);
                #region Education Management
                case 1000102:
                    return new ECMAcademicYear();
                case 1000104:
                    return new ECMCourses();
                case 1000106:
                    return new ECMStudentsMasterUC();
                case 1000108:
                    return new ECMDocumentTypes();
                case 1000110:
                    return new ECMAdmissionTypeUC();
                case 1000112:
                    return new ECMCastes();
                case 1000114:
                    return new ECMCountries();
                case 1000116:
                    return new UkraineUniversitiesMasterUC();
                case 1000118:
                    return new ECMMediumOfInstructions();
                case 1000120:
                    return new ECMJoiningYears();
                case 1000124:
                    return new ECMFeeComponentsUC();
                case 1000126:
                    return new ECMFeeStructuresUC();
                #endregion
                case 1685:
                    return new RalbeFen.Masters.BarcodePolicyUC();
                case 1690:
                    return new GradeMstUC();
                #region Manufacturing
                case 1692:
                    return new RalbeFen.Masters.Stages();
                #endregion
                #region Payroll
                case 1702:
                    return new PayLocationTypes();
                case 1703:
                    return new PayLocationsUC();
                case 1705:
                    return new PeriodicitiesUC();
                case 1706:
                    return new PayPeriodsUC();
                case 1707:
                    return new PayrollYearMasterUC();
                case 1709:
                    return new PayRollHolidayListUC();
                case 1712:
                    return new AttendanceTypesUC();
                case 1713:
                    return new ShiftsUC();
                case 1716:
                    return new LeaveTypesUC();
                case 1717:
                    return new LeaveEntitlementMasterUC();
                case 1721:
                    return new PayComponentTypesUC();
                case 1722:
                    return new PayComponentsUC();
                case 1723:
                    return new PayStructureMasterUC();
                case 1726:
                    return new Departments();
                case 1730:
                    return new DesignationsUC();
                case 1732:
                    return new EmploymentTypes();
                case 1733:
                    return new EmployeeTypes();
                case 1734:
                    return new EmployeesUCNew();
                case 1740:
                    return new LoanTypes();
                case 1741:
                    return new AdvanceTypes();
                case 1742:
                    return new VisaTypes();
                case 1743:
                    return new GratuityTypes();
                #endregion Payroll
                #region Hotel
                case 1754:
                    return new HotelSections();
                case 1755:
                    return new Tables();
                case 1756:
                    return new Waiters();
                case 1757:
                    return new Captains();
                case 1762:
                    return new OccupancyTypes();
                case 1764:
                    return new HotelRoomTypesMst(userMenuItemData);
                case 1765:
                    return new HotelRoomsMst(userMenuItemData);
                case 1767:
                    return new FloorMst();
                case 1769:
                    return new MstHotelDocumenttypes();
                case 1771:
                    return new LuxuryTaxMst(userMenuItemData);
                case 1773:
                    return new RoomPlanningUC(userMenuItemData);
                #endregion Hotel
                #region Healthcare
                case 1805:
                    return new RalbeFen.HospitalManagement.HSPPatientsMstUC();
                case 1810:
                    // Ids 1810 and 1811 open the same screen. Only the menu data passed in tells
                    // them apart.
                    return new RalbeFen.Masters.DoctorsMst(userMenuItemData);
                case 1811:
                    return new RalbeFen.Masters.DoctorsMst(userMenuItemData);
                case 1815:
                    return new RalbeFen.Masters.DiseasesMst();
                case 1818:
                    return new HSPMedicinesMstUC();
                case 1820:
                    return new InvestigationsMstUC(userMenuItemData);
                case 1821:
                    return new HSPChargesMst();
                case 1822:
                    // Ids 1822 and 1823 open the same control. Any difference comes from
                    // userMenuItemData.
                    return new UserControl1(userMenuItemData);
                case 1823:
                    return new UserControl1(userMenuItemData);
                case 1824:
                    return new HSPInvestigationPackagesMstUC(userMenuItemData);
                case 1825:
                    return new RalbeFen.HospitalManagement.HSPDepartmentsMst();
                case 1827:
                    return new RalbeFen.Masters.HSPInsuranceMstUC();
                case 1828:
                    return new RalbeFen.Masters.SpecializationsMst();
                case 1830:
                    return new RalbeFen.HospitalManagement.HSPDesignationsMst();
                case 1838:
                    return new HSPDocumentTypesMst();
                case 1840:
                    return new HSPRoomsMstUC(userMenuItemData);
                case 1841:
                    return new HSPRoomTypesMstUC(userMenuItemData);
                case 1843:
                    return new RalbeFen.HospitalManagement.HSPBedsMst();
                case 1845:
                    return new RalbeFen.HospitalManagement.HSPWardsMst();
                #endregion Hospital
                #region Automobile
                case 1940:
                    return new VehicleModelsMst();
                case 1941:
                    return new VehicleTypes();
                case 1942:
                    return new VehicleMst();
                case 1952:
                    return new Complaints();
                case 1955:
                    return new Claims();
                case 1958:
                    return new ServiceExecutivesMst();
                #endregion Automobile
                #region Transactions
                #region Accounting
                case 2002:
                    return new RalbeFen.Transactions.PartyReceiptsUC(userMenuItemData);
                case 2003:
                    return new RalbeFen.Transactions.PartyPaymentsUC(userMenuItemData);
                case 2026:
                    return new RalbeFen.Transactions.PartyReceiptsMultiBranchUC(userMenuItemData);
                case 2027:
                    return new RalbeFen.Transactions.PartyPaymentsMultiBranchUC(userMenuItemData);
                case 2004:
                    return new RalbeFen.Transactions.CashReceiptsUC(userMenuItemData);
                case 2005:
                    return new RalbeFen.Transactions.CashPaymentsUC(userMenuItemData);
                case 2008:
                    return new RalbeFen.Transactions.BankReceiptsUC(userMenuItemData);
                case 2009:
                    return new RalbeFen.Transactions.BankPaymentsUC(userMenuItemData);
                case 2012:
                    return new RalbeFen.Transactions.BookExpensesUC(userMenuItemData);
                case 2013:
                    return new RalbeFen.Transactions.BookExpensesMultiBrUC(userMenuItemData);
                case 2014:
                    return new RalbeFen.Transactions.BookIncomesUC(userMenuItemData);
                case 2015:
                    return new RalbeFen.Transactions.BookIncomesMultiBrUC(userMenuItemData);
                case 2016:
                    return new RalbeFen.Transactions.JournalEntriesUC(userMenuItemData);
                case 2017:
                    return new RalbeFen.Transactions.JournalEntriesMultiBrUC(userMenuItemData);
                case 2018:
                    return new RalbeFen.Transactions.ContraEntriesUC(userMenuItemData);
                case 2019:
                    return new RalbeFen.Transactions.ContraEntriesMultiBrUC(userMenuItemData);
                case 2020:
                    return new RalbeFen.Transactions.ImportDerivedScreenUC(userMenuItemData);
                case 2214:
                    return new ImportMCPControlUC(userMenuItemData);
                case 2022:
                    return new RalbeFen.Transactions.DebitNotesUC(userMenuItemData);
                case 2024:
                    return new RalbeFen.Transactions.CreditNotesUC(userMenuItemData);
                case 2025:
                    return new RalbeFen.Transactions.PointOfSalesPartyReceiptsUC(userMenuItemData);
                case 2028:
                    return new RalbeFen.Transactions.OpeningBalancesUC(userMenuItemData);
                case 2029:
                    return new OpeningLoyalityPointsUC(userMenuItemData);
                case 2030:
                // Id 8030 shares the bank reconciliation screen with 2030, so both entries behave
                // alike apart from their menu data.
                case 8030:
                    return new RalbeFen.Transactions.BRSUC(userMenuItemData);
                case 2032:
                    return new RalbeFen.Transactions.BillWiseOpeningBalanceUC(userMenuItemData);
                case 2034:
                // Id 8034 shares this screen with 2034 in the same way.
                case 8034:
                    return new RalbeFen.Transactions.AdjustExchangeFluctuationUC(userMenuItemData);
                case 2036:
                    return new DepositPDCChequesUC(userMenuItemData);
                case 2038:
                    return new ChequeReturnedToCustomerUC(userMenuItemData);
                case 2039:
                    return new RalbeFen.Transactions.ReceivablePayableSetOffUC(userMenuItemData);
                #endregion
                #region Inventory
                case 2041:
                    return new RalbeFen.Transactions.OpeningStockAdvanceUC(userMenuItemData);
                case 2042:
                    return new RalbeFen.Transactions.ExcessUC(userMenuItemData);
                case 2043:
                    return new RalbeFen.Transactions.ShortagesUC(userMenuItemData);
                case 2044:
                    return new RalbeFen.Transactions.InternalConsumptionUC(userMenuItemData);
                case 2045:
                    return new StockReturnedAgainestInternalConsumption(userMenuItemData);
                case 2046:
                    return new RalbeFen.Transactions.StockTransfersUC(userMenuItemData);
                case 2048:
                    return new RalbeFen.Transactions.StockConversionUC(userMenuItemData);
                case 2049:
                    return new AccountingPackagingUC(userMenuItemData);
                case 2054:
                    return new RalbeFen.Transactions.StockTransferPickListUC(userMenuItemData);
                case 2056:
                    return new PhysicalStockCheckUC(userMenuItemData);
                case 2058:
                    return new PhysicalStockCkeckForBarcodesUC(userMenuItemData);
                case 2059:
                    return new PhysicalStockEntryUC(userMenuItemData);
                case 2057:
                    return new PhysicalStockAdjustmentsUC(userMenuItemData);
                case 2060:
                    return new RalbeFen.Transactions.ClosingEntriesUC(userMenuItemData);
                case 2061:
                    return new StockAuditUC(userMenuItemData);
                case 2065:
                    return new DayEndAuditUC(userMenuItemData);
                case 2075:
                    return new RalbeFen.Transactions.PurchasePlanningUC(userMenuItemData);
                case 2077:
                    return new RalbeFen.Transactions.PurchaseRequisitionsUC(userMenuItemData);
                case 2079:
                    return new RalbeFen.Transactions.PurchaseRequisitionsCancellationUC(userMenuItemData);
                case 2081:
                    return new RalbeFen.Transactions.PurchaseOrdersHelperUC(userMenuItemData);
                case 2050:
                    return new AccPOSWithoutFinancialPostingUC(userMenuItemData);
                case 2052:
                    return new AccPOSReturnsWithoutFinancialPostingUC(userMenuItemData);
                case 2083:
                    return new RalbeFen.Transactions.ProformaPurchases(userMenuItemData);
                case 2084:
                    return new PurchaseIndentConsumptionsUC(userMenuItemData);
                case 2086:
                    return new RalbeFen.Transactions.PurchaseOrdersUC(userMenuItemData);
                case 2087:
                    return new RalbeFen.Transactions.PurchaseOrdersAdvanceUC(userMenuItemData);
                case 2088:
                    return new RalbeFen.Transactions.MaterialReceiptsUC(userMenuItemData);
                case 2090:
                    return new RalbeFen.Transactions.PurchaseVouchersUC(userMenuItemData);
                case 2091:
                    return new RalbeFen.Transactions.PurchaseVouchersAgainstMR(userMenuItemData);
                case 2092:
                    return new RalbeFen.Transactions.PurchaseOrdersCancellationUC(userMenuItemData);
                case 2094:
                    return new RalbeFen.Transactions.MaterialReturnsUC(userMenuItemData);
                case 2096:
                    return new RalbeFen.Transactions.PurchaseReturnsUC(userMenuItemData);
                case 2098:
                    return new RalbeFen.Transactions.DefineInventoryLevelsUC(userMenuItemData);
                case 2102:
                    return new RalbeFen.Transactions.DefinePreferedVendorUC(userMenuItemData);

                #region Retail Purchase
                case 2104: return new RalbeFen.Transactions.RejectedStockSentToHOUC(userMenuItemData);
                case 2106: return new RalbeFen.Transactions.RejectedStockReceivedFromBranchesUC(userMenuItemData);
                case 2108: return new RalbeFen.Transactions.PurchaseReturnsAgainstRejectedStockUC(userMenuItemData);
                case 2110: return new RalbeFen.Transactions.PurchasePriceDifferenceEntryUC();
                case 2114:
                    return new TokenSystemUC(userMenuItemData);
                case 2116:
                    return new RalbeFen.Transactions.PurchaseCFormIssuesUC(userMenuItemData);
                #endregion Retail Purchase

                case 2123:
                    return new RalbeFen.Transactions.ProformaSales(userMenuItemData);
                case 2126:
                    return new RalbeFen.Transactions.SalesOrdersUC(userMenuItemData);
                case 2127:
                    return new LoadSheetUC(userMenuItemData);
                case 2128:
                    return new RalbeFen.Transactions.DeliveriesUC(userMenuItemData);
                case 2129:
                    return new RalbeFen.Transactions.DeliveriesMultipleUC(userMenuItemData);
                case 2130:
                    return new RalbeFen.Transactions.SalesInvoicesUC(userMenuItemData);
                case 2131:
                    return new AccountingPosUC(userMenuItemData);
                case 2132:
                    return new SalesOrdersCancellationUC(userMenuItemData);
                case 2134:
                    return new DeliveryReturnsUC(userMenuItemData);
                case 2136:
                    return new RalbeFen.Transactions.SalesReturnsUC(userMenuItemData);
                case 2137:
                    return new RalbeFen.Transactions.AccountingPOSReturnsUC(userMenuItemData);
                case 2138:
                    return new RalbeFen.Transactions.TripSheetUC(userMenuItemData);
                case 2141:
                    return new OutletDayEndUC(userMenuItemData);
                case 2143:
                    return new HoldTransactionCancellation(userMenuItemData);
                case 2145:
                    return new RetailPOSUC(userMenuItemData);
                case 2150:
                    return new RalbeFen.Transactions.PartyWiseInvoiceUC(userMenuItemData);

                #region Non Inventory Accounting
                case 2151:
                    return new SalesInvoicesNonInvUC(userMenuItemData);
                #endregion

                #region Rooting
                case 2154:
                    return new RalbeFen.Transactions.RootPlanUC(userMenuItemData);
                case 2156:
                    return new RalbeFen.Transactions.StockReplacementUC(userMenuItemData);
                #endregion

                case 2161: return new MonthlyCommissionStructureUC(userMenuItemData);
                case 2171: return new AccountingShiftSystemUC(userMenuItemData);

                #region e-Invoice
                case 2181:
                    // The design is built from userMenuItemData.MenuItemId, the id as picked, not
                    // the resolved menuItemId. A base or user-report override therefore changes
                    // which screen opens but not which design it loads.
                    return new EInvoiceCancellationUC(userMenuItemData, new EInvoiceCancelDesign().ReportDesign(userMenuItemData.MenuItemId));
                case 2182:
                    return new EWBGenerationUC(userMenuItemData, new EWBGenerationDesign().ReportDesign(userMenuItemData.MenuItemId));
                case 2183:
                    return new EWBCancellationUC(userMenuItemData, new EWBCancelDesign().ReportDesign(userMenuItemData.MenuItemId));
                case 2184:
                    // The e-invoice screen needs a sales invoice screen to work with. It is built
                    // from the session's own menu entry for id 2130, so it gets that entry's
                    // settings and rights.
                    var ie = TalleTor.Constants.LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(2130)).ToList();
                    // If the session has no menu entry for 2130, the empty list skips this branch.
                    // The sales invoice screen is then built from a default LandevelMenuItemData.
                    if (ie != null && ie.Count > 0)
                    {
                        // When several session entries have id 2130, only the first one is used.
                        return new EInvoiceGenerationUC(userMenuItemData, new EInvoiceGenerationDesign().ReportDesign(userMenuItemData.MenuItemId), new RalbeFen.Transactions.SalesInvoicesUC(ie[0]));
                    }
                    // This is reached only when the user's menu holds no 2130 entry. The sales
                    // invoice screen then gets default, empty menu data.
                    return new EInvoiceGenerationUC(userMenuItemData, new EInvoiceGenerationDesign().ReportDesign(userMenuItemData.MenuItemId), new RalbeFen.Transactions.SalesInvoicesUC(new TalleTor.Constants.LandevelMenuItemData()));
                case 2185:
                    // This case follows the same rule as 2184: it borrows the session's 2130 entry
                    // for the sales invoice screen it needs.
                    var t = TalleTor.Constants.LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(2130)).ToList();
                    if (t != null && t.Count > 0)
                    {
                        return new EWaybillGenerationWithoutIRNUC(userMenuItemData, new EInvoiceWithoutIRNGenerationDesign().ReportDesign(userMenuItemData.MenuItemId), new RalbeFen.Transactions.SalesInvoicesUC(t[0]));
                    }
                    // This is the fallback with default menu data when no 2130 entry is in the
                    // session list.
                    return new EWaybillGenerationWithoutIRNUC(userMenuItemData, new EInvoiceWithoutIRNGenerationDesign().ReportDesign(userMenuItemData.MenuItemId), new RalbeFen.Transactions.SalesInvoicesUC(new TalleTor.Constants.LandevelMenuItemData()));
                #endregion

                #region Branch Transactions stock
                case 2197:
                    return new StockTransferRequestUC(userMenuItemData);
                case 2198:
                    return new ApproveStockTransferRequestUC(userMenuItemData);
                case 2201:
                    return new RalbeFen.Transactions.StockTransfersBetweenBinsUC(userMenuItemData);
                case 2203:
                    return new RalbeFen.Transactions.StockTransferToBranchUC(userMenuItemData);
                case 2205:
                    return new RalbeFen.Transactions.StockReceivedFromBranchUC(userMenuItemData);
                case 2207:
                    return new RalbeFen.Transactions.FundsTransferToBranchUC(userMenuItemData);
                case 2209:
                    return new RalbeFen.Transactions.FundsReceivedFromBranchUC(userMenuItemData);
                #endregion Branch Transactions stock
                #region Branch Transactions Finance
                case 2220:
                    return new ChequeDepositSlipUC(userMenuItemData);
                case 2222:
                    return new CashDepositSlipUC(userMenuItemData);
                #endregion Branch Transactions Finance
                #region Gift Vouchers
                case 2230:
                    return new RalbeFen.Transactions.GiftVouchersIssueUC(userMenuItemData);
                #endregion Gift Vouchers
                #region HRViews
                case 2258:
                    return new ShopPerformanceScoringUC(userMenuItemData);
                case 2259:
                    return new MonthlyIncentivesUC(userMenuItemData);
                #endregion
                #endregion
                #endregion Transactions
                #region Production
                #region Production Inventory
                case 2292:
                    return new OpeningStockPFWRUC(userMenuItemData);
                case 2293:
                    return new ExcessPFWRUC(userMenuItemData);
                case 2294:
                    return new ShortagesPFWRUC(userMenuItemData);
                case 2296:
                    return new StockTransferPFWRUC(userMenuItemData);
                case 2298:
                    return new StockTransferToBranchPFWRUC(userMenuItemData);
                case 2299:
                    return new StockReceivedFromBranchPFWRUC(userMenuItemData);
                case 2300:
                    return new StockAdjustmentsPFWRUC(userMenuItemData);
                //Purchase
                case 2305:
                    return new MaterialReceiptsPFWRUC(userMenuItemData);
                case 2307:
                    return new PurchaseVoucherPFWRUC(userMenuItemData);
                case 2310:
                    return new PurchaseReturnsPFWRUC(userMenuItemData);
                //Sales
                case 2316:
                    return new ProductionPlanningPFWRSingleUC(userMenuItemData);
                case 2317:
                    return new ProductionPlanningPFWRUC(userMenuItemData);
                case 2319:
                    return new MaterialIssuesToProductionPFWRUC(userMenuItemData);
                case 2321:
                    return new StagesExecutionPFWRUC(userMenuItemData);
                case 2323:
                    return new MaterialReceiptsFromProductionPFWRUC(userMenuItemData);
                case 2331:
                    return new SalesOrderPFWRUC(userMenuItemData);
                case 2335:
                    return new SalesInvoicePFWRUC(userMenuItemData);
                case 2339:
                    return new SalesOrdersCancellationPFWRUC(userMenuItemData);
                case 2343:
                    return new SalesReturnsPFWRUC(userMenuItemData);
                #endregion Production Inventory
                #region  Data Entry
                case 2351:
                    return new RalbeFen.Production.ProductionOpeningStockUC(userMenuItemData);
                case 2352:
                    return new RalbeFen.Production.ProductionExcessUC(userMenuItemData);
                case 2353:
                    return new RalbeFen.Production.ProductionShortagesUC(userMenuItemData);
                case 2354:
                    return new RalbeFen.Production.ProductionInternalConsumptionUC(userMenuItemData);
                case 2355:
                    return new RalbeFen.Production.ProductionStockTransfers(userMenuItemData);
                case 2356:
                    return new RalbeFen.Production.ProductionStockTransferToBranchUC(userMenuItemData);
                case 2357:
                    return new RalbeFen.Production.ProductionStockReceivedFromBranchUC(userMenuItemData);
                case 2358:
                    return new RalbeFen.Production.ProductionProformaPurchasesUC(userMenuItemData);
                case 2360:
                    return new RalbeFen.Production.ProductionPurchaseEnquiryUC(userMenuItemData);
                case 2361:
                    return new RalbeFen.Production.ProductionPurchaseQuotationUC(userMenuItemData);
                case 2362:
                    return new RalbeFen.Production.ProductionCompareQuotationsUC(userMenuItemData);
                case 2364:
                    return new RalbeFen.Production.ProductionPurchaseOrdersUC(userMenuItemData);
                case 2366:
                    return new RalbeFen.Production.ProductionMaterialReceiptsUC(userMenuItemData);
                case 2368:
                    return new RalbeFen.Production.ProductionPurchaseVouchersUC(userMenuItemData);
                case 2369:
                    return new RalbeFen.Production.ProductionAdditionalDiscAndPurchase(userMenuItemData);
                case 2378:
                    return new OpeningBalanceForExciseCGUC(userMenuItemData);
                case 2380:
                    return new OpeningBalanceMouldWiseUC(userMenuItemData);
                case 2370:
                    return new RalbeFen.Production.ProductionPurchaseEnquiryCancellationsUC(userMenuItemData);
                case 2371:
                    return new RalbeFen.Production.ProductionCancelQuotationsUC(userMenuItemData);
                case 2372:
                    return new RalbeFen.Production.ProductionPurchaseOrderCancellationUC(userMenuItemData);
                case 2374:
                    return new RalbeFen.Production.ProductionMaterialReturnsUC(userMenuItemData);
                case 2376:
                    return new RalbeFen.Production.ProductionPurchaseReturnsUC(userMenuItemData);
                case 2377:
                    return new AdditionalDiscountReceivedUC(userMenuItemData);
                #region Sales
                case 2400:
                    return new RalbeFen.Production.ProductionPlanningUC(userMenuItemData);
                case 2401:
                    return new RalbeFen.Production.ProductionOrderUC(userMenuItemData);
                case 2402:
                    return new RalbeFen.Production.MaterialIndentAgainstProductionOrderUC(userMenuItemData);
                case 2404:
                    return new RalbeFen.Production.MaterialIssuesForProductionUC(userMenuItemData);
                case 2405:
                    return new RalbeFen.Production.MaterialReceiptsAgainstProductionOrderUC(userMenuItemData);
                case 2407:
                    return new RalbeFen.Production.CloseProductionOrderUC(userMenuItemData);
                case 2408: return new ProductionMaterialIndentCancellationUC(userMenuItemData);
                case 2410:
                    return new RalbeFen.Production.AssignStandardRatesToInventoryUC(userMenuItemData);
                case 2412:
                    return new RalbeFen.Production.AssignStandardRatesToFinishedProductsUC(userMenuItemData);
                case 2414: return new MachineBreakDownRegiserUC(userMenuItemData);
                case 2415:
                    return new RalbeFen.Production.ProductionStockAdjustmentsUC(userMenuItemData);
                case 2383:
                    return new RalbeFen.Production.ProductionProformaSalesUC(userMenuItemData);
                case 2385:
                    return new RalbeFen.Production.ProductionSalesOrdersUC(userMenuItemData);
                case 2387:
                    return new RalbeFen.Production.ProductionDeliveriesUC(userMenuItemData);
                case 2389:
                    return new RalbeFen.Production.ProductionSalesInvoicesUC(userMenuItemData);
                case 2391:
                    return new RalbeFen.Production.ProductionSalesOrdersCancellationUC(userMenuItemData);
                case 2393:
                    return new RalbeFen.Production.ProductionDeliveryReturnsUC(userMenuItemData);
                case 2395:
                    return new RalbeFen.Production.ProductionSalesReturnsUC(userMenuItemData);
                case 2397:
                    return new RalbeFen.Production.CaptiveInvoicesUC(userMenuItemData);
                #endregion
                #region Taxes
                case 2420:
                    return new RalbeFen.Production.ProductionTaxPaymentsUC(userMenuItemData);
                case 2421:
                    return new RalbeFen.Production.ProductionTaxAdjustmentsNewUC(userMenuItemData);
                case 2422:
                    return new CFormReceiptsUC(userMenuItemData);
                case 2423:
                    return new CFormIssuesUC(userMenuItemData);
                #endregion
                case 2425:
                    return new RalbeFen.Production.JobworkPlanningUC(userMenuItemData);
                case 2426:
                    return new RalbeFen.Production.MaterialIssuestoJobworkUC(userMenuItemData);
                case 2427:
                    return new RalbeFen.Production.MaterialReceiptsfromJobworkUC(userMenuItemData);
                case 2429:
                    return new RalbeFen.Production.CloseJobworkOrderUC(userMenuItemData);
                case 2428:
                    return new RalbeFen.Production.PurchaseVouchersAgainstJobworkUC(userMenuItemData);
                case 2430:
                    return new MaterialReturnfromJobworkUC(userMenuItemData);

                #region RM for Jobwork in
                case 2432:
                    return new JobworkPlanningInUC(userMenuItemData);
                case 2434:
                    return new RMReceivedForJWInUC(userMenuItemData);
                case 2436:
                    return new MaterialIssuesToProductionForJWInUC(userMenuItemData);
                case 2437:
                    return new MaterialReceiptsFromProductionForJWInUC(userMenuItemData);
                case 2438:
                    return new MaterialReturnToJobworkUC(userMenuItemData);
                case 2439:
                    return new DeliveryNoteJBInUC(userMenuItemData);
                case 2441:
                    return new JobworkInvoiceUC(userMenuItemData);
                case 2443:
                    return new CloseJobworkPlanningInUC(userMenuItemData);
                #endregion

                #region F Form
                case 2447:
                    return new FFormReceiptsUC(userMenuItemData);
                case 2448:
                    return new FFormIssuesUC(userMenuItemData);
                #endregion

                case 2449:
                    return new RalbeFen.Production.Taxes.SeviceTaxPaymentsUC(userMenuItemData);
                case 2452:
                    return new ProductionDeliveriesNewUC(userMenuItemData);
                case 2454:
                    return new GoodsReturnedAgainestDeliveryUC(userMenuItemData);
                #endregion
                #endregion Production
                #region DataImporting
                case 2477:
                    return new RalbeFen.AutoModule.ImportCustomerUC(userMenuItemData);
                case 2479: return new ImportStockTransferInUC(userMenuItemData);
                case 2480:
                    return new RalbeFen.AutoModule.ImportStockTransfersUC(userMenuItemData);
                case 2481:
                    return new RalbeFen.AutoModule.ImportVehicleOpeningStockUC(userMenuItemData);
                case 2482:
                    return new RalbeFen.AutoModule.ImportMaterialReceiptsUC(userMenuItemData);
                case 2484:
                    return new RalbeFen.AutoModule.ImportVehiclePurchaseVouchersUC(userMenuItemData);
                case 2487:
                    return new RalbeFen.AutoModule.ImportVehicleSalesUC(userMenuItemData);
                case 2489:
                    return new RalbeFen.AutoModule.ImportCustomerReceiptsUC(userMenuItemData);
                case 2492:
                    return new RalbeFen.AutoModule.ImportSparesInvoiceUC(userMenuItemData);
                case 2494:
                    return new ImportServiceInvoiceUC(userMenuItemData);
                case 2496:
                    return new RalbeFen.AutoModule.ImportServiceReceiptsUC(userMenuItemData);
                case 2507: return new RetailOpeningStockNewUC(userMenuItemData);
                case 2510: return new RetailStockTransferUC(userMenuItemData);
                case 2512: return new RetailStockAdjustmentsUC(userMenuItemData);
                case 2514: return new RetailPhysicalStockCheckUC(userMenuItemData);
                case 2516: return new RetailBranchStockIssuesUC(userMenuItemData);
                case 2518: return new RetailBranchStockReceiptsUC(userMenuItemData);
                case 2506: return new RetailPurchaseVouchersNewUC(userMenuItemData);
                case 2524: return new RalbeFen.Retail.RetailPurchaseReturnsUC(userMenuItemData);
                case 2502: return new RetailSalesInvoices(userMenuItemData);
                case 2534: return new RetailPOSReturnsUC(userMenuItemData);
                #endregion DataImporting
                #region Education Management Transactions
                case 2603:
                    return new AdditionalFeeReceivablesUC(userMenuItemData);
                case 2606:
                    return new AssignTimeTableToClassUC(userMenuItemData);
                case 2607:
                    return new AssignTimeTableToTeacherNewUC(userMenuItemData);
                case 2608:
                    return new AssignClassesforAbsentTeachersUC(userMenuItemData);
                case 2609:
                    return new AssignGradeStructuresUC(userMenuItemData);
                case 2617:
                    return new AssignMarksStructureUC(userMenuItemData);
                case 2619:
                    return new AssignExamTimeTableUC(userMenuItemData);
                case 2621:
                    return new StudentRegistrationFormNewUC(userMenuItemData);
                case 2622:
                    return new StudentAdmissionUC(userMenuItemData);
                case 2623:
                    return new StudentAdmissionAdvanceUC(userMenuItemData);
                case 2624:
                    return new ExamFeeCollectionUC(userMenuItemData);
                case 2626:
                    return new FeeCollectionUC(userMenuItemData);
                case 2628:
                    return new SchoolMaterialIssueUC(userMenuItemData);
                case 2630:
                    return new StudentClassTransferUC(userMenuItemData);
                case 2631:
                    return new IssueTCUC(userMenuItemData);
                case 2632:
                    return new TransportationFeeCancellationUC(userMenuItemData);
                case 2633:
                    return new IssueBonafiedUC(userMenuItemData);
                case 2634:
                    return new StudentTransferBetweenSectionsUC(userMenuItemData);
                case 2638:
                    return new NoticeBoardPrintingUC(userMenuItemData);
                case 2651:
                    return new StaffAttendanceDailyUC(userMenuItemData);
                case 2654:
                    return new StudentAttendanceDailyUC(userMenuItemData);
                case 2655:
                    return new StudentsAttendancePeriodicUC(userMenuItemData);
                case 2658:
                    return new ExamWiseAttendanceUC(userMenuItemData);
                case 2666:
                    return new IssueHallTicketsUC(userMenuItemData);
                case 2668:
                    return new GradesEntrySubjectWiseUC(userMenuItemData);
                case 2670:
                    return new MarksEntrySubjectWiseUC(userMenuItemData);
                case 2671:
                    return new MarksEntryStudentWiseUC(userMenuItemData);
                case 2673:
                    return new BooksIssuetoStudentUC(userMenuItemData);
                case 2674:
                    return new BooksReceivedfromStudentUC(userMenuItemData);
                #endregion
                #region Payroll Transactions
                case 2702:
                    return new EmployeeInfoUC(userMenuItemData);
                case 2705:
                    return new AssignEmployeePayStructureUC(userMenuItemData);
                case 2706:
                    return new EmployeeRevisionsUC(userMenuItemData);
                case 2716:
                    return new LeavesCalculationUC(userMenuItemData);
                case 2721:
                    return new EmployeeDailyAttendanceUC(userMenuItemData);
                case 2722:
                    return new EmployeePeriodicAttendanceUC(userMenuItemData);
                case 2726:
                    return new GeneratePaySlipUC(userMenuItemData);
                case 2727:
                    return new GeneratePaySlipNewUC(userMenuItemData);
                case 2728:
                    return new OTPeriodicAttendanceUC(userMenuItemData);
                case 2729:
                    return new UnHoldGeneratedPaySlipUC(userMenuItemData);
                case 2730:
                    return new AdhocEarningsAndDeductionsUC(userMenuItemData);
                case 2731:
                    return new PayRollLoansUC(userMenuItemData);
                case 2734:
                    return new LoansPreClosureUC(userMenuItemData);
                case 2735:
                    return new PayrollAdvancesUC(userMenuItemData);
                #endregion
                #region Restaurant and Hotel Transactions
                case 2753:
                    return new TableStatus(userMenuItemData);
                case 2755:
                    return new KOT(userMenuItemData);
                case 2756:
                    return new KOTCancellations(userMenuItemData);
                case 2757:
                    return new PendingKOTStatusUC(userMenuItemData);
                case 2758:
                    return new ImageWiseKitchenDisplay();
                case 2762:
                    return new KOTBills(userMenuItemData);
                case 2763:
                    return new KOTBillCollections(userMenuItemData);
                case 2765:
                    return new KOTTakeAway(userMenuItemData);
                case 2766:
                    return new KOTHomeDelivery(userMenuItemData);
                case 2767:
                    return new StockAdjustments(userMenuItemData);
                case 2768:
                    return new TableTransferUC(userMenuItemData);
                case 2770:
                    // The room-type visibility option chooses the advanced room status screen.
                    // Without it the plain screen opens.
                    if (TalleTor.Constants.LoginUserOptions.EnableRoomStatusVisibilityByRoomType)
                        return new RoomStatusAdvancedUC(userMenuItemData);
                    return new RoomStatusUC(userMenuItemData);
                case 2772:
                    return new RoomCheckInUC(userMenuItemData);
                case 2774:
                    return new RoomCheckOutUC(userMenuItemData);
                case 2776:
                    return new RoomStatusUpdationUC(userMenuItemData);
                case 2778:
                    return new RoomReservationUC(userMenuItemData);
                case 2779:
                    return new RoomReservationCancellationUC(userMenuItemData);
                case 2780:
                    return new RoomTransferUC(userMenuItemData);
                case 2781:
                    return new RoomShiftUC(userMenuItemData);
                case 2782:
                    return new RoomServicesUC(userMenuItemData);
                case 2784:
                    return new RoomReceiptUC(userMenuItemData);
                case 2786:
                    return new RoomRetrieval(userMenuItemData);
                case 2787:
                    return new RoomGroupCheckInUC(userMenuItemData);
                case 2788:
                    return new RoomGroupCheckOutUC(userMenuItemData);
                case 2789:
                    return new RoomGroupReservationUC(userMenuItemData);
                case 2791:
                    return new LaundryReceiptsUC(userMenuItemData);
                case 2792:
                    return new LaundryCancellationUC(userMenuItemData);
                case 2795:
                    return new ConferenceHallBookingUC(userMenuItemData);
                case 2797:
                    return new ConferenceHallCheckInUC(userMenuItemData);
                case 2798:
                    return new ConferenceHallCheckOutUC(userMenuItemData);
                #endregion
                #region Hospital Transactions
                case 2801:
                    return new HSPAppointmentsBookingsUC(userMenuItemData);
                case 2803:
                    return new HSPAppointmentBookingCancellationUC(userMenuItemData);
                case 2804:
                    return new HSPOutPatientsUC(userMenuItemData);
                case 2805:
                    return new HSPOutPatientReceiptsUc(userMenuItemData);
                case 2806:
                    return new HSPIPRegistrationUC(userMenuItemData);
                case 2808:
                    return new HSPOPOtherServicesReceiptsUC(userMenuItemData);
                case 2810:
                    return new HSPPatientsSearchUC(userMenuItemData);
                case 2812:
                    return new HSPInvestigationsRequestUC(userMenuItemData);
                case 2814:
                    return new HSPInvestigationsRequestsCancellationUC(userMenuItemData);
                case 2816:
                    return new HAPInvestigationsReceiptsUC(userMenuItemData);
                case 2817:
                    return new RalbeFen.HospitalManagement.Transactions.HSPInvestigationPendingBillsUC(userMenuItemData);
                case 2818:
                    return new HSPInvestigationsResultUC(userMenuItemData);
                case 2819:
                    return new HSPMedicinesOpeningStockUC(userMenuItemData);
                case 2820:
                    return new HSPMedicinesPurchaseVouchersUC(userMenuItemData);
                case 2821:
                    return new MedicinesPurchaseReturnsUC(userMenuItemData);
                case 2822:
                    return new HSPMedicalRequestUC(userMenuItemData);
                case 2824:
                    return new HSPMedicinesRequestsCancellationsUC(userMenuItemData);
                case 2826:
                    return new HSPNewMedicineSalesUC(userMenuItemData);
                case 2828:
                    return new HSPMedicinesNewReturnsUC(userMenuItemData);
                case 2829:
                    return new HSPPatientReceiptsRequestUC(userMenuItemData);
                case 2830:
                    return new HSPPatientReceiptsUC(userMenuItemData);
                case 2831:
                    return new HSPPatientRecieptsRequestCancellations(userMenuItemData);
                case 2832:
                    return new HSPPatientPaymentsUC(userMenuItemData);
                case 2833:
                    return new HSPRoomStatus(userMenuItemData);
                case 2834:
                    return new HSPRoomAllocationUC(userMenuItemData);
                case 2836:
                    return new HSPRoomTransferUC(userMenuItemData);
                case 2839:
                    return new HSPOperationsBookingsUC(userMenuItemData);
                case 2840:
                    return new HSPOperationsBookingsCancellation(userMenuItemData);
                case 2841:
                    return new HSPOperationReceiptsUC(userMenuItemData);
                case 2843:
                    return new HSPDoctorsVisitRequestUC(userMenuItemData);
                case 2844:
                    return new HSPDoctorsVisitCancellationUC(userMenuItemData);
                case 2845:
                    return new HSPDoctorsVisitUC(userMenuItemData);
                case 2848:
                    return new HSPOtherServicesRequestsUC(userMenuItemData);
                case 2850:
                    return new HSPOtherServicesRequestsCancellationsUC(userMenuItemData);
                case 2852:
                    return new HSPOtherServicesReceiptsUC(userMenuItemData);
                case 2855:
                    return new HSPFinalBillUC(userMenuItemData);
                case 2857:
                    return new HSPDischargeSummaryUC(userMenuItemData);
                case 2861:
                    return new InvestigationRegistrationUC(userMenuItemData);
                #endregion
                #region Automobile Transactions
                case 2902:
                    return new VehicleOpeningStockUC(userMenuItemData);
                case 2904:
                    return new ChassisNoSearchUC();
                case 2946:
                    return new VehicleTransferToBranchUC(userMenuItemData);
                case 2947:
                    return new VehicleReceivedFromBranchUC(userMenuItemData);
                case 2906:
                    return new VehiclePurchaseOrdersUC(userMenuItemData);
                case 2908:
                    return new VehicleReceiptsUC(userMenuItemData);
                case 2910:
                    return new VehiclePurchaseVouchersUC(userMenuItemData);
                case 2912:
                    return new VehiclePurchaseOrdersCancellationUC(userMenuItemData);
                case 2914:
                    return new VehicleReturnsUC(userMenuItemData);
                case 2916:
                    return new VehiclePurchaseReturnsUC(userMenuItemData);
                case 2920:
                    return new PDIJobcardBookingsUC(userMenuItemData);
                case 2921:
                    return new PDISparesIssuesUC(userMenuItemData);
                case 2922:
                    return new PDISparesReturnsUC(userMenuItemData);
                case 2923:
                    return new ClosePDIJobcardUC(userMenuItemData);
                case 2924:
                    return new PDIClaimSentUC(userMenuItemData);
                case 2925:
                    return new PDIClaimReceivedUC(userMenuItemData);
                case 2929:
                    return new VehicleProformaUC(userMenuItemData);
                case 2931:
                    return new VehicleBookingsUC(userMenuItemData);
                case 2933:
                    return new VehicleDeliveriesUC(userMenuItemData);
                case 2935:
                    return new VehicleSalesInvoicesUC(userMenuItemData);
                case 2937:
                    return new VehicleBookingsCancellationUC(userMenuItemData);
                case 2939:
                    return new VehicleDeliveryReturnsUC(userMenuItemData);
                case 2941:
                    return new VehicleSalesReturnsUC(userMenuItemData);
                case 2951:
                    return new RalbeFen.AutoModule.ServiceAppointmentsUC(userMenuItemData);
                case 2953:
                    return new RalbeFen.AutoModule.ServiceEstimationsUC(userMenuItemData);
                case 2955:
                    return new RalbeFen.AutoModule.JobCardBookingUC(userMenuItemData);
                case 2956:
                    return new RalbeFen.AutoModule.SparesRequestUC(userMenuItemData);
                case 2957:
                    return new RalbeFen.AutoModule.SparesIssuesUC(userMenuItemData);
                case 2959:
                    return new RalbeFen.AutoModule.SparesReturnsUC(userMenuItemData);
                case 2961:
                    return new RalbeFen.AutoModule.JobCardInvoiceUC(userMenuItemData);
                case 2963:
                    return new RalbeFen.AutoModule.ServiceAppointmentsCancelationUC(userMenuItemData);
                case 2967:
                    return new RalbeFen.AutoModule.WarrantyClaimsUC(userMenuItemData);
                case 2969:
                    return new RalbeFen.AutoModule.WarrantyClaimsReceivedUC(userMenuItemData);
                case 2971:
                    return new VehicleServiceReceiptsUC(userMenuItemData);
                case 2974:
                    return new VehicleCustomerDataUC(userMenuItemData);
                case 2976:
                    return new FeedBackFromCustomerUC(userMenuItemData);
                case 2986:
                    return new ReceiveDocumentsUC(userMenuItemData);
                case 2988:
                    return new InsuranceCompanyEstimationUC(userMenuItemData);
                case 2990:
                    return new InsuranceCompanyProformaInvoice(userMenuItemData);
                case 2992:
                    return new JobcardBookingCancellationUC(userMenuItemData);
                case 2994:
                    return new JobcardInvoiceReturnsUC(userMenuItemData);
                #endregion
                #region Outlet Transactions
                case 2561:
                    return new SMOpeningStockUC(userMenuItemData);
                case 2564:
                    return new SMGoodsReceiptsUC(userMenuItemData);
                case 2565:
                    return new SMPurchaseVouchersUC(userMenuItemData);
                case 2566:
                    return new SMPackagingUC(userMenuItemData);
                case 2568:
                    return new AccountingPOSAdvancedUC(userMenuItemData);
                case 2569:
                    return new AccountingPOSReturnsAdvancedUC(userMenuItemData);
                case 2571:
                    return new SMPurchaseReturnsUC(userMenuItemData);
                case 2572:
                    return new SMGoodsReturnsUC(userMenuItemData);
                case 2573:
                    return new SMExcessUC(userMenuItemData);
                case 2574:
                    return new SMShortageUC(userMenuItemData);
                case 2576:
                    return new SMStockTransferOUTNewUC(userMenuItemData);
                case 2577:
                    return new SMStockTransferINNewUC(userMenuItemData);
                case 2578:
                    return new SMPhysicalStockCheckForBarcodesUC(userMenuItemData);
                case 2580:
                    return new SMHoldTransactionCancellation(userMenuItemData);
                #endregion
                #region Parking
                case 2591:
                    return new TokenInUC(userMenuItemData);
                case 2593:
                    return new TokenOutUC(userMenuItemData);
                case 2595:
                    return new TokenInAndOutUC(userMenuItemData);
                case 2598:
                    return new ParkingConfigurationUC(userMenuItemData);
                #endregion
                #region TMS
                case 2541:
                    return new ComissionPurchaseUC(userMenuItemData);
                case 2543:
                    return new BillToPurchaserUC(userMenuItemData);
                case 2552:
                    return new GatePassUC(userMenuItemData);
                case 2553:
                    return new LorryReceiptsUC(userMenuItemData);
                case 2555:
                    return new TransportContractUC(userMenuItemData);
                case 2557:
                    return new RackHandlingUC(userMenuItemData);
                case 2559:
                    return new LoadingAndUnLoadingUC(userMenuItemData);
                #endregion TMS
                case 1902: return new BudgetMst();
                case 1926: return new RalbeFen.Masters.TasksMstUC();
                case 1928: return new RalbeFen.Masters.PMSScoreMstUC();
                case 1930: return new RalbeFen.Masters.IncentivesMstUC();
                case 2282:
                    // The type of Tag decides which screen opens. A CommonMstData or a string
                    // array opens the data entry screen, and anything else, including null, opens
                    // the group screen.
                    if (userMenuItemData.Tag is PrivoLia.CommonMstData || userMenuItemData.Tag is string[])
                        return new AddSanctionedWorksUC(userMenuItemData);
                    return new ASWGroupsUC(userMenuItemData);
                case 2283:
                    // This follows the same Tag rule as 2282. A null or other-typed Tag opens the
                    // budget types screen.
                    if (userMenuItemData.Tag is PrivoLia.CommonMstData || userMenuItemData.Tag is string[])
                        return new ExpenditureUC(userMenuItemData);
                    return new BudgetTypesUC(userMenuItemData);
                case 2285:
                    // This is the same Tag test. Ids 2283, 2285 and 2286 all fall back to the
                    // budget types screen.
                    if (userMenuItemData.Tag is PrivoLia.CommonMstData || userMenuItemData.Tag is string[])
                        return new CloseSanctionedWorkUC(userMenuItemData);
                    return new BudgetTypesUC(userMenuItemData);
                case 2286:
                    // This is the same Tag test again, falling back to the budget types screen.
                    if (userMenuItemData.Tag is PrivoLia.CommonMstData || userMenuItemData.Tag is string[])
                        return new RefundExpenditureNewUC(userMenuItemData);
                    return new BudgetTypesUC(userMenuItemData);
                case 2000102:
                    return new ECMEnquiryUC(userMenuItemData);
                case 2000104:
                    return new ECMAdmissionUC(userMenuItemData);
                case 2000106:
                    return new ECMFeeCollectionUC(userMenuItemData);
                case 2000108:
                    return new ECMOtherProcessesUC();
                case 2000110:
                    return new ECMSetExchangeRateUC();
                case 1190:
                    return new AssignExchangeRatesReportNewUC(userMenuItemData);
                #region Finance Reports
                case 3002:
                    return new RalbeFen.FusilDynamicReports.PartyReceiptsReportUC(userMenuItemData);
                case 3003:
                    return new RalbeFen.LandevelDynamicReports.PartyPaymentsReportUC(userMenuItemData);
                case 3004:
                    return new RalbeFen.LandevelDynamicReports.CashReceiptsReportUC(userMenuItemData);
                case 3005:
                    return new RalbeFen.LandevelDynamicReports.CashPaymentsReportUC(userMenuItemData);
                case 3008:
                    return new RalbeFen.LandevelDynamicReports.BankReceiptsReportUC(userMenuItemData);
                case 3009:
                    return new RalbeFen.LandevelDynamicReports.BankPaymentsReportUC(userMenuItemData);
                case 3012:
                    return new RalbeFen.LandevelDynamicReports.BookExpensesReportUC(userMenuItemData);
                case 3014:
                    return new RalbeFen.LandevelDynamicReports.BookIncomesReportUC(userMenuItemData);
                case 3016:
                    return new RalbeFen.LandevelDynamicReports.JournalEntriesReportUC(userMenuItemData);
                case 3017:
                    return new ImportDerivedScreenReportUC(userMenuItemData);
                case 3018:
                    return new RalbeFen.LandevelDynamicReports.ContraEntriesReportUC(userMenuItemData);
                case 3022:
                    return new RalbeFen.LandevelDynamicReports.DebitNotesReportUC(userMenuItemData);
                case 3024:
                    return new RalbeFen.LandevelDynamicReports.CreditNotesReportUC(userMenuItemData);
                case 3025:
                    return new RalbeFen.LandevelDynamicReports.PointOfSalesPartyReceiptsReportUC(userMenuItemData);
                case 3028:
                    return new RalbeFen.LandevelDynamicReports.OpeningBalancesReportUC(userMenuItemData);
                case 3029:
                    return new OpeningLoyalityPointsFinanceReportUC(userMenuItemData);
                case 3030:
                    return new RalbeFen.LandevelDynamicReports.BRSReportUC(userMenuItemData);
                case 3031:
                    return new BRSPendingsReportUC(userMenuItemData);
                case 3033:
                    return new RalbeFen.LandevelDynamicReports.PDCChequesToBeDepositReportUC(userMenuItemData);
                case 3034:
                    return new RalbeFen.LandevelDynamicReports.DepositPDCChequesReportUC(userMenuItemData);
                case 3036:
                    return new RalbeFen.LandevelDynamicReports.ChequeReturnedToCustomerReportUC(userMenuItemData);
                case 3038:
                    return new RalbeFen.LandevelDynamicReports.ReceivablesPayablesSetOffRepotrUC(userMenuItemData);
                case 3042:
                    return new ImportMCPControlReportUC(userMenuItemData);
                case 3044:
                    return new ChequeDepositSlipReport(userMenuItemData);
                case 3046:
                    return new CashDepositSlipReport(userMenuItemData);
                case 3051:
                    return new TrialBalanceReportUC(userMenuItemData);
                case 3052:
                    return new TrailBalanceBranchWiseReportUC(userMenuItemData);
                case 3053:
                    return new TrialBalanceReportForDateRangeUC(userMenuItemData);
                case 3055:
                    return new GroupWiseLedgerReportUC(userMenuItemData);
                case 3061:
                    return new ProfitAndLossReportUC(userMenuItemData);
                case 3062:
                    return new BranchWiseProfitAndLossReportUC(userMenuItemData);
                case 3063:
                    return new ProfitAndLossTFormReportUC(userMenuItemData);
                case 3065:
                    return new TradingAndProfitAndLossAccountReportUC(userMenuItemData);
                case 3067:
                    return new ProfitAndLossShadule6ReportUC(userMenuItemData);
                case 3071:
                    return new BalanceSheetSummaryReportNewUC(userMenuItemData);
                case 3072:
                    return new BranchWiseBalanceSheetReportUC(userMenuItemData);
                case 3075:
                    return new BalanceSheetShadule6(userMenuItemData);
                case 3077:
                    return new ExcelConfigurationForStatementsUC();
                case 3078:
                    return new AdhocStatementsUC();
                case 3080:
                    return new FinanceDashBoardUC();
                case 3081:
                    return new RalbeFen.Reports.LedgerReportNewUC(userMenuItemData);
                case 3084:
                    return new RalbeFen.Reports.LedgerWithInstrumentDetailsUC(userMenuItemData);
                case 3091:
                    return new RalbeFen.Reports.LedgerSummaryReportNewUC(userMenuItemData);
                case 3093:
                    return new RalbeFen.Reports.LedgerAllAccountsReportNewUC(userMenuItemData);
                case 3094:
                    return new LedgerWithAllAccountsReportUC(userMenuItemData);
                case 3095:
                    return new LedgerWithAllAccountsSummaryReportUC(userMenuItemData);
                case 3096:
                    return new RalbeFen.Reports.LedgerWithProductDetailsReportNewUC(userMenuItemData);
                case 3099:
                    return new AccountsStatementReportUC(userMenuItemData);
                case 3101:
                    return new RalbeFen.Reports.BalanceAllReportNewUC(userMenuItemData);
                case 3105:
                    return new RalbeFen.Reports.CustomerBalancesReportNewUC(userMenuItemData);
                case 3106:
                    return new RalbeFen.Reports.SupplierBalancesReportNewUC(userMenuItemData);
                case 3107:
                    return new RalbeFen.Reports.CustomerBalancesAgingReportNewUC(userMenuItemData);
                case 3108:
                    return new RalbeFen.Reports.SupplierBalanceAgingReportNewUC(userMenuItemData);
                case 3109:
                    return new RalbeFen.Reports.CustomerBillWiseAgingReportNewUC(userMenuItemData);
                case 3110:
                    return new RalbeFen.Reports.SupplierBillWiseAgingReportNewUC(userMenuItemData);
                case 3111:
                    return new RalbeFen.Reports.ReceivableBalancesReportNewUC(userMenuItemData);
                case 3112:
                    return new CustomerBillWiseAgingReportByLedgerUC(userMenuItemData);
                case 3113:
                    return new SupplierBillWiseAgingReportByLedgerUC(userMenuItemData);
                case 3115:
                    return new CustomerBalancesAgingByPendingReportUC(userMenuItemData);
                case 3116:
                    return new SupplierBalancesAgingByPendingReportUC(userMenuItemData);
                case 3118:
                    return new RalbeFen.Reports.PointOfSalesCustomerBalancesReportUC(userMenuItemData);
                case 3119:
                    return new ExecutiveWiseCustomerBalancesReportUC(userMenuItemData);
                case 3121:
                    return new RalbeFen.Reports.PayableBalancesReportNewUC(userMenuItemData);
                case 3141:
                    return new RalbeFen.Reports.CashBookReportUC(userMenuItemData);
                case 3143:
                    return new DayWiseCashBookReportUC(userMenuItemData);
                case 3145:
                    return new UserWiseCashBookReportUC(userMenuItemData);
                case 3147:
                    return new DayEndCashReportUC(userMenuItemData);
                case 3151:
                    return new RalbeFen.Reports.BankBookReportUC(userMenuItemData);
                case 3153:
                    return new DayWiseBankBookReportUC(userMenuItemData);
                case 3161:
                    return new RalbeFen.Reports.DayBookReportUC(userMenuItemData);
                case 3162:
                    return new RalbeFen.Reports.DayBookSummaryReportUC(userMenuItemData);
                case 3163:
                    return new DayWiseDayBookReportUC(userMenuItemData);
                case 3167:
                    return new RalbeFen.Reports.GSTReportUC(userMenuItemData);
                case 3171:
                    return new RalbeFen.Reports.VATReport(userMenuItemData);
                case 3172:
                    return new RalbeFen.Reports.BranchwiseVATReportUC(userMenuItemData);
                case 3173:
                    return new RalbeFen.Reports.VATDetaildReportUC(userMenuItemData);
                case 3175:
                    return new RalbeFen.Reports.TaxPurchaseReportUC(userMenuItemData);
                case 3176:
                    return new RalbeFen.Reports.TaxSalesReportUC(userMenuItemData);
                case 3178:
                    return new CSTReportUC(userMenuItemData);
                case 3179:
                    return new BillWiseCSTReportUC(userMenuItemData);
                case 3183:
                    return new RalbeFen.Reports.GSTR3BUC(userMenuItemData);
                case 3184:
                    return new RalbeFen.Reports.GSTR1ReportUC(userMenuItemData);
                case 3190:
                    return new RalbeFen.Reports.GSTR2ReportUC(userMenuItemData);
                case 3193:
                    return new RalbeFen.LandevelDynamicReports.PestFormXIIIReportUC(userMenuItemData);
                case 3194:
                    return new RalbeFen.LandevelDynamicReports.FormNReportUC(userMenuItemData);
                case 3195:
                    return new RalbeFen.LandevelDynamicReports.PaddyReportUC(userMenuItemData);
                case 3198:
                    return new RalbeFen.LandevelDynamicReports.GiftVouchersIssueReportUC(userMenuItemData);
                case 3185:
                    return new RalbeFen.LandevelDynamicReports.MonthlyPRStatusReportUC(userMenuItemData);
                #endregion
                #region Stock Reports
                case 3211:
                    return new StockLedgerWithBarcodesReportUC(userMenuItemData);
                case 3212:
                    return new RalbeFen.Reports.StockLedgerReportNew(userMenuItemData);
                case 3213:
                    return new RalbeFen.Reports.StockLedgerSummaryReportUC(userMenuItemData);
                case 3214:
                    return new StockLedgerWithNarrationReportUC(userMenuItemData);
                case 3215:
                    return new StockLedgerWithAttributesReport(userMenuItemData);
                case 3216:
                    return new RalbeFen.Reports.StockBalancesReport(userMenuItemData);
                case 3217:
                    return new RalbeFen.Reports.StockBalancesSummaryReportUC(userMenuItemData);
                case 3218:
                    return new RalbeFen.Reports.StockBalancesColorWiseSizeWiseUC(userMenuItemData);
                case 3219:
                    return new RalbeFen.LandevelDynamicReports.StockBalanceReportUC(userMenuItemData);
                case 3220:
                    return new RalbeFen.LandevelDynamicReports.BranchWiseStockBalanceWithBarcodesReport(userMenuItemData);
                case 3221:
                    return new RalbeFen.LandevelDynamicReports.StockValuationReportUC(userMenuItemData);
                case 3222:
                    return new RalbeFen.Reports.StockInOutReportUC(userMenuItemData);
                case 3223:
                    return new DayWiseStockMovementReportNewUC(userMenuItemData);
                case 3224:
                    return new StockLedgerWithAllProductsUC(userMenuItemData);
                case 3432:
                    return new RalbeFen.Reports.StockMovementReportUC(userMenuItemData);
                case 3225:
                    return new RalbeFen.LandevelDynamicReports.RateWiseStockValuationReportUC(userMenuItemData);
                case 3226:
                    return new RalbeFen.LandevelDynamicReports.RateWiseSupplierWiseStockValuationReportUC(userMenuItemData);
                case 3227:
                    return new PriceListBasedStockValuationReport(userMenuItemData);
                case 3228:
                    return new RalbeFen.LandevelDynamicReports.CurrencyStockValuationReportUC(userMenuItemData);
                case 3229:
                    return new RalbeFen.LandevelDynamicReports.ItemWiseProfitabilityReportDetailedUC(userMenuItemData);
                case 3230:
                    return new ItemWiseProfitibilitySummaryReportUC(userMenuItemData);
                case 3231:
                    return new StockInOutDetailedReportUC(userMenuItemData);
                case 3232:
                    return new StockInOutLatestRatesReportUC(userMenuItemData);
                case 3234:
                    return new RalbeFen.LandevelDynamicReports.AlternativeUnitWiseStockBalancesReportUC(userMenuItemData);
                case 3235:
                    return new RalbeFen.LandevelDynamicReports.AccountingStockAgingReportUC(userMenuItemData);
                case 3236:
                    return new BarcodeWiseStockAgeingReportUC(userMenuItemData);
                case 3237:
                    return new AccountingBarcodeStockAgingReportUC(userMenuItemData);
                case 3239:
                    return new BarcodeWiseStockInOutReportUC(userMenuItemData);
                case 3240:
                    return new StockValuationForNonBarcodesReportUC(userMenuItemData);
                case 3241:
                    return new OpeningStockReportUC(userMenuItemData);
                case 3242:
                    return new ExcessReportUC(userMenuItemData);
                case 3243:
                    return new ShortagesReportUC(userMenuItemData);
                case 3244:
                    return new InternalConsumptionReport(userMenuItemData);
                case 3245:
                    return new StockReturnedAgainstInternalConsumptionReport(userMenuItemData);
                case 3246:
                    return new StockTransfersReport(userMenuItemData);
                case 3247:
                    return new StockTransferRecievedReport(userMenuItemData);
                case 3248:
                    return new StockConversionReport(userMenuItemData);
                case 3249:
                    return new PackagingReport(userMenuItemData);
                case 3250:
                    return new RalbeFen.LandevelDynamicReports.OpeningStockWithBarcodesReportUC(userMenuItemData);
                case 3252:
                    return new ShortageAdvReport(userMenuItemData);
                case 3254:
                    return new ExcessAdvReport(userMenuItemData);
                case 3255:
                    return new ClosingStockEntryReport(userMenuItemData);
                case 3256:
                    return new PhysicalStockCheckReport(userMenuItemData);
                case 3257:
                    return new RalbeFen.LandevelDynamicReports.ChangeBarcodeAttributesUC(userMenuItemData);
                case 3258:
                    return new StockTransferPicklistReport(userMenuItemData);
                case 3259:
                    return new RalbeFen.LandevelDynamicReports.StockPeakAndLowBalanceReportUC(userMenuItemData);
                case 3261:
                    return new RalbeFen.LandevelDynamicReports.StockValuationWeightedAverageUC(userMenuItemData);
                case 3262:
                    return new StockValuationWeightedAverageWithBarcodesUC(userMenuItemData);
                case 3263:
                    return new StockBalancesAllReportUC(userMenuItemData);
                case 3264:
                    return new StockBalanesAllWithExcessReportUC(userMenuItemData);
                case 3265:
                    return new StockBalancesMISReportUC(userMenuItemData);
                case 3266:
                    return new StockBalancesAllReportNewUC(userMenuItemData);
                case 3267:
                    return new DayEndPOSReportUC(userMenuItemData);
                case 3269:
                    return new RalbeFen.LandevelDynamicReports.MonthlyStockDifferenceReportUC(userMenuItemData);
                case 3271:
                    return new StockTransferRequestReport(userMenuItemData);
                case 3272:
                    return new PendingStockTransferRequestReportUC(userMenuItemData);
                case 3273:
                    return new ApproveStockTransferRequestReport(userMenuItemData);
                case 3274:
                    return new PendingApprovalStockTransferRequestReportUC(userMenuItemData);
                case 3275:
                    return new StockTransferRequestStatusReportUC(userMenuItemData);
                #endregion
                #region Purchase Reports
                case 3277:
                    return new PurchaseRequisitionsReport(userMenuItemData);
                case 3278:
                    return new RalbeFen.LandevelDynamicReports.PendingPurchaseRequisitionReportUC(userMenuItemData);
                case 3279:
                    return new PurchaseRequisitionCancellationReport(userMenuItemData);
                case 3280:
                    return new PurchaseIndentReport(userMenuItemData);
                case 3283:
                    return new ProformaPurchasesReport(userMenuItemData);
                case 3285:
                    return new PurchaseOrdereAdvanceReport(userMenuItemData);
                case 3286:
                    return new PurchaseOrdersReport(userMenuItemData);
                case 3287:
                    return new RalbeFen.LandevelDynamicReports.PendingPurchaseOrdersReportUC(userMenuItemData);
                case 3288:
                    return new RalbeFen.LandevelDynamicReports.MaterialReceiptsReportUC(userMenuItemData);
                case 3289:
                    return new RalbeFen.LandevelDynamicReports.PendingMaterialReceiptsReportUC(userMenuItemData);
                case 3290:
                    return new RalbeFen.LandevelDynamicReports.PurchaseVouchersReportUC(userMenuItemData);
                case 3448:
                    return new BarcodeWiseStockMovementtReportUC(userMenuItemData);
                case 3291:
                    return new RalbeFen.LandevelDynamicReports.PurchaseVouchersAgainstMRReportUC(userMenuItemData);
                case 3292:
                    return new PurchaseOrdersCancellationReport(userMenuItemData);
                case 3294:
                    return new MaterialReturnsReport(userMenuItemData);
                case 3295:
                    return new PendingMaterialReturnsReportUC(userMenuItemData);
                case 3296:
                    return new PurchaseReturnsReport(userMenuItemData);
                case 3297:
                    return new PurchaseBookWithTaxesDetailedReportUC(userMenuItemData);
                case 3298:
                    return new RalbeFen.LandevelDynamicReports.PurchaseBookReportUC(userMenuItemData);
                case 3312:
                    return new RalbeFen.FusilDynamicReports.LandedCostOnPurchaseReportUC(userMenuItemData);
                case 3315:
                    return new PurchaseVouchersWithProfitPercentageReportUC(userMenuItemData);
                case 3318:
                    return new SalesRateChangingReport(userMenuItemData);
                case 3299:
                    return new PurchaseReturnsWithTaxesDetailedReportUC(userMenuItemData);
                case 3300:
                    return new RalbeFen.LandevelDynamicReports.DefineInventoryLevelsReportUC(userMenuItemData);
                case 3301:
                    return new PurchaseBookWithGSTDetailedReportUC(userMenuItemData);
                case 3303:
                    return new PurchaseBookWithIGSTDetailedReportUC(userMenuItemData);
                case 3304:
                    return new RalbeFen.FusilDynamicReports.DefinePreferredVendorReportUC(userMenuItemData);
                case 3306:
                    return new RalbeFen.LandevelDynamicReports.RejectedStockSentToHOReportUC(userMenuItemData);
                case 3307:
                    return new RalbeFen.LandevelDynamicReports.PendingRejectedStockSentToHOReportUC(userMenuItemData);
                case 3308:
                    return new RejectedStockReceivedFromBranchesReport(userMenuItemData);
                case 3310:
                    return new PurchaseReturnsAgainstRejectedStockReport(userMenuItemData);
                case 3311:
                    return new VendorWiseBalanceReportUC(userMenuItemData);
                case 3314:
                    return new RalbeFen.LandevelDynamicReports.PurchaseVoucherWithBarcodesReportUC(userMenuItemData);
                case 3316:
                    return new RalbeFen.LandevelDynamicReports.MaterialReceiptsWithBarcodesReport(userMenuItemData);
                case 3317:
                    return new PurchaseAnalysisReportUC(userMenuItemData);
                case 3319:
                    return new ItemWiseExecutiveWisePurchaseReport(userMenuItemData);
                case 3320:
                    return new PurchaseBookOnMRPTaxDetailedReportUC(userMenuItemData);
                case 3321:
                    return new RalbeFen.LandevelDynamicReports.PurchaseReturnBookReportUC(userMenuItemData);
                case 3322:
                    return new PurchaseBookWithGSTDetailedReportUC(userMenuItemData);
                #endregion
                #region Sales Reports
                case 3342:
                    return new RalbeFen.LandevelDynamicReports.CustomerGroupWiseSalesPerformanceReportUC(userMenuItemData);
                case 3343:
                    return new RalbeFen.LandevelDynamicReports.NetSalesSummaryReportForAccountingUC(userMenuItemData);
                case 3344:
                    return new RalbeFen.LandevelDynamicReports.CustomerGroupWiseSalesReportUC(userMenuItemData);
                case 3345:
                    return new RalbeFen.LandevelDynamicReports.CustomerGroupWiseProductWiseNetSalesSummaryReportUC(userMenuItemData);
                case 3346:
                    return new RalbeFen.LandevelDynamicReports.ProductWiseNetSalesSummaryReportUC(userMenuItemData);
                case 3347:
                    return new BillWiseCustomerSalesandPaymentReportUC(userMenuItemData);
                case 3348:
                    return new CustomerPaymentAgeingReportUC(userMenuItemData);
                case 3349:
                    return new CustomerGroupWisePaymentFlowReportUC(userMenuItemData);
                case 3360:
                    return new RalbeFen.LandevelDynamicReports.PendingStockTransferToBranchReportUC(userMenuItemData);
                case 3363:
                    return new RalbeFen.LandevelDynamicReports.ItemWiseProfitabilityDetailedDevExReportUC(userMenuItemData);
                case 3364:
                    return new RalbeFen.LandevelDynamicReports.ItemWiseProfitabilityReportSummaryUC(userMenuItemData);
                case 3365:
                    return new RalbeFen.LandevelDynamicReports.ItemWiseProfitabilityReportFIFODetailedUC(userMenuItemData);
                case 3366:
                    return new RalbeFen.FusilDynamicReports.ItemWiseProfitabilityReportFIFOSummaryUC(userMenuItemData);
                case 3371:
                    return new StockRecievedFromBranchReport(userMenuItemData);
                case 3372:
                    return new InternalConsumptionValuvationReportUC(userMenuItemData);
                case 3373:
                    return new RalbeFen.LandevelDynamicReports.FundsTransferToBranchReportUC(userMenuItemData);
                case 3374:
                    return new RalbeFen.LandevelDynamicReports.PendingFundsToBranchReportNewUC(userMenuItemData);
                case 3375:
                    return new RalbeFen.LandevelDynamicReports.FundsReceivedFromBranchReportUC(userMenuItemData);
                case 3377:
                    return new StockTransferMultipleBranchesReportUC(userMenuItemData);
                case 3379:
                    return new PurchaseBookWithIGSTDetailedReportUC(userMenuItemData);
                case 3385:
                    return new StockReplacementReport(userMenuItemData);
                case 3387:
                    return new RalbeFen.LandevelDynamicReports.CollectionReportWithSalesOrderUC(userMenuItemData);
                case 3388:
                    return new RalbeFen.LandevelDynamicReports.Finance.CustomerBusinessAnalysisReportUC(userMenuItemData);
                case 3323:
                    return new ProformaSalesReport(userMenuItemData);
                case 3324:
                    return new UnutilizedProformaSalesReportUC(userMenuItemData);
                case 3325:
                    return new ReverseUnutilizedProformaSalesReportUC(userMenuItemData);
                case 3326:
                    return new SalesOrdersReport(userMenuItemData);
                case 3327:
                    return new RalbeFen.LandevelDynamicReports.PendingSalesOrdersReportUC(userMenuItemData);
                case 3328:
                    return new DeliveriesReport(userMenuItemData);
                case 3329:
                    return new RalbeFen.LandevelDynamicReports.PendingDeliveriesReportUC(userMenuItemData);
                case 3330:
                    return new RalbeFen.LandevelDynamicReports.SalesInvoicesReportUC(userMenuItemData);
                case 3384:
                    return new RalbeFen.LandevelDynamicReports.NumberOfInvoiceReportUC(userMenuItemData);
                case 3522:
                    return new RalbeFen.LandevelDynamicReports.SalesVSStockReportUC(userMenuItemData);
                case 3525:
                    return new ProformaSalesStatusReportUC(userMenuItemData);
                case 3331:
                    return new SalesInvoicesTimeRangeReportUC(userMenuItemData);
                case 3332:
                    return new SalesOrdersCancellationReport(userMenuItemData);
                case 3334:
                    return new DeliveryReturnsReport(userMenuItemData);
                case 3336:
                    return new RalbeFen.LandevelDynamicReports.SalesReturnsReportUC(userMenuItemData);
                case 3337:
                    return new LoadSheetReport(userMenuItemData);
                case 3338:
                    return new RootSalesReport(userMenuItemData);
                case 3339:
                    return new SalesBookWithTaxesDetailedReportUC(userMenuItemData);
                case 3340:
                    return new RalbeFen.LandevelDynamicReports.SalesBookReportUC(userMenuItemData);
                case 3341:
                    return new SalesReturnsWithTaxesDetailedReportUC(userMenuItemData);
                case 3350:
                    return new RalbeFen.LandevelDynamicReports.HoldTransactionCancellationReportUC(userMenuItemData);
                case 3351:
                    return new RalbeFen.LandevelDynamicReports.PartyWiseProductWiseSalesReportUC(userMenuItemData);
                case 3352:
                    return new RalbeFen.LandevelDynamicReports.PartyWiseProductWiseSalesSummaryReportUC(userMenuItemData);
                case 3353:
                    return new RalbeFen.LandevelDynamicReports.ProductWiseSalesSummaryReportUC(userMenuItemData);
                case 3354:
                    return new RalbeFen.LandevelDynamicReports.PartyWiseSalesSummaryReportUC(userMenuItemData);
                case 3355:
                    return new ItemWiseExecutiveWiseSalesReportUC(userMenuItemData);
                case 3356:
                    return new GroupSalesReportUC(userMenuItemData);
                case 3357:
                    return new StockTransfersBetweenBinsReport(userMenuItemData);
                case 3359:
                    return new StockTransferToBranchReportUC(userMenuItemData);
                case 3380:
                    return new RalbeFen.LandevelDynamicReports.PurchaseCFormIssuesReportUC(userMenuItemData);
                case 3381:
                    return new RalbeFen.LandevelDynamicReports.PurchasePendingCFormReportUC(userMenuItemData);
                case 3383:
                    return new TokenSystemReport(userMenuItemData);
                case 3391:
                    return new RalbeFen.LandevelDynamicReports.CustomerBalancesWithPaymentsReportUC(userMenuItemData);
                case 3392:
                    return new CustomerGroupWiseBillWiseCustomerSalesAndPaymentsReportUC(userMenuItemData);
                case 3393:
                    return new RalbeFen.LandevelDynamicReports.AccountingCollectionSummaryReportUC(userMenuItemData);
                case 3394:
                    return new RalbeFen.LandevelDynamicReports.AccountingCollectionReportUC(userMenuItemData);
                case 3395:
                    return new RalbeFen.LandevelDynamicReports.StockSearchReportUC(userMenuItemData);
                case 3396:
                    return new RalbeFen.LandevelDynamicReports.BarcodeHistoryReportUC(userMenuItemData);
                case 3397:
                    return new NetProfitabilityDetailedReportUC(userMenuItemData);
                case 3398:
                    return new RalbeFen.LandevelDynamicReports.SaleCommissionDetailReportUC(userMenuItemData);
                case 3399:
                    return new MonthlySalesAndCommissionReportUC(userMenuItemData);
                case 3400:
                    return new SalesIncentivesSummaryReportUC(userMenuItemData);
                case 3401:
                    return new SalesAnalysisReportUC(userMenuItemData);
                case 3402:
                    return new SalesAnalysisYearlyReportUC(userMenuItemData);
                case 3403:
                    return new BillWisePartyStatementReportUC(userMenuItemData);
                case 3404:
                    return new BarcodePropertiesUpdationUC(userMenuItemData);
                case 3405:
                    return new RalbeFen.LandevelDynamicReports.ExecutiveWiseSalesPerformanceReport(userMenuItemData);
                case 3406:
                    return new StockSearchForReorderReportUC(userMenuItemData);
                case 3407:
                    return new RalbeFen.LandevelDynamicReports.RandomStockSearchReportUC(userMenuItemData);
                case 3408:
                    return new RalbeFen.LandevelDynamicReports.ShortagesAdvwithSalesReportUC(userMenuItemData);
                case 3409:
                    return new RalbeFen.LandevelDynamicReports.ShortagesAdvwithCollectionReportUC(userMenuItemData);
                case 3410:
                    return new RalbeFen.LandevelDynamicReports.ShortagesAdvwithCollectionSummaryReportUC(userMenuItemData);
                case 3411:
                    return new StockSearchReportForSMUC(userMenuItemData);
                case 3412:
                    return new DeadAndLossStockReportUC(userMenuItemData);
                case 3413:
                    return new RalbeFen.LandevelDynamicReports.FastMovingProductsReportUC(userMenuItemData);
                case 3414:
                    return new FastMovingBarcodeProductsUC(userMenuItemData);
                // Ids 3413 and 3415 open the same report class. So do 3414 and 3416.
                case 3415:
                    return new RalbeFen.LandevelDynamicReports.FastMovingProductsReportUC(userMenuItemData);
                case 3416:
                    return new FastMovingBarcodeProductsUC(userMenuItemData);
                case 3417:
                    return new RootPlanReport(userMenuItemData);
                case 3418:
                    return new RalbeFen.LandevelDynamicReports.BranchWiseFastMovingProductsReportUC(userMenuItemData);
                case 3419:
                    return new RalbeFen.LandevelDynamicReports.SalesReportWithCompanyCode(userMenuItemData);
                case 3421:
                    return new DayEndReport(userMenuItemData);
                case 3422:
                    return new DayEndClosingReportUC(userMenuItemData);
                case 3423:
                    return new RalbeFen.LandevelDynamicReports.ABCAnalysisReportUC(userMenuItemData);
                case 3425:
                    return new RalbeFen.LandevelDynamicReports.HoldedTransactionsReportUC(userMenuItemData);
                case 3427:
                    return new RalbeFen.LandevelDynamicReports.PendingHoldedTransactionsReportUC(userMenuItemData);
                case 3428:
                    return new SalesBookWithGSTDetailedReportUC(userMenuItemData);
                case 3429:
                    return new SalesBookOnMRPTaxDetailedReportUC(userMenuItemData);
                case 3430:
                    return new RalbeFen.LandevelDynamicReports.SalesReturnsBookReportUC(userMenuItemData);
                // Ids 3428 and 3431 both open the GST-detailed sales book. Ids 3438 and 3439 share
                // the IGST one.
                case 3431:
                    return new SalesBookWithGSTDetailedReportUC(userMenuItemData);
                case 3433:
                    return new BranchAndMonthWiseNetSalesReportUC(userMenuItemData);
                case 3434:
                    return new RalbeFen.LandevelDynamicReports.NetSalesSummaryWithExchangeReportUC(userMenuItemData);
                case 3435:
                    return new NetSalesSummaryWithStockValuationReportUC(userMenuItemData);
                case 3436:
                    return new NetSalesWithExchangeReportUC(userMenuItemData);
                case 3437:
                    return new SalesMISReport(userMenuItemData);
                case 3438:
                    return new SalesBookWithIGSTDetailedReportUC(userMenuItemData);
                case 3439:
                    return new SalesBookWithIGSTDetailedReportUC(userMenuItemData);
                case 3440:
                    return new MonthlyCashDifferenceReport(userMenuItemData);
                case 3441:
                    return new MonthlyCommissionStructureReport(userMenuItemData);
                case 3442:
                    return new MonthlyCommissionReport(userMenuItemData);
                case 3443:
                    return new RalbeFen.LandevelDynamicReports.SHAWithNetSalesSummaryReportUC(userMenuItemData);
                case 3444:
                    return new NetSalesSummaryWithExcessReportUC(userMenuItemData);
                case 3445:
                    return new TreeViewProductGroupWiseSalesSummaryReportUC(userMenuItemData);
                case 3447:
                    return new RalbeFen.LandevelDynamicReports.SalesWithReturnedDetailedreportUC(userMenuItemData);
                case 3450:
                    return new RalbeFen.LandevelDynamicReports.AccountingSalesConversionReportNewUC(userMenuItemData);
                case 3452:
                    return new AdhocSalesReportUC(userMenuItemData);
                case 3455:
                    return new LoyalityPointsBalanceReportUC(userMenuItemData);
                case 3460:
                    return new LotsStatusReportUC(userMenuItemData);
                case 3462:
                    return new LotsStatusRepUC(userMenuItemData);
                case 3461:
                    return new BranchWiseLotsStatusReportUC(userMenuItemData);
                case 3463:
                    return new RalbeFen.LandevelDynamicReports.SalesOrderWithPaymentDetailsReportUC(userMenuItemData);
                case 3464:
                    return new RalbeFen.LandevelDynamicReports.PendingSalesOrderWithPaymentDetailsReportUC(userMenuItemData);
                case 3465:
                    return new PendingSODeliveryDateWiseReportUC(userMenuItemData);
                case 3466:
                    return new SalesInvoicesWithPaymentDetailsReportUC(userMenuItemData);
                case 3468:
                    return new RalbeFen.LandevelDynamicReports.SalesInvoicesWithSupplierDetailsReportUC(userMenuItemData);
                case 3469:
                    return new RalbeFen.LandevelDynamicReports.SalesInvoicesUPLUGReportUC(userMenuItemData);
                case 3470:
                    return new RalbeFen.LandevelDynamicReports.InventoryOutletDayEndReport(userMenuItemData);
                case 3472:
                    return new RalbeFen.LandevelDynamicReports.SalesRateDifferenceForBarcodesReportUC(userMenuItemData);
                case 3475:
                    return new ProductionRawMaterialEstimationReportUC(userMenuItemData);
                case 3476:
                    return new ProductionRawMaterialEstSummaryReportUC(userMenuItemData);
                case 3478:
                    return new ProductionVariantsReportUC(userMenuItemData);
                case 3480:
                    return new RalbeFen.LandevelDynamicReports.SalesMovementReportUC(userMenuItemData);
                // Ids 3480 and 3481 open the same sales movement report.
                case 3481:
                    return new RalbeFen.LandevelDynamicReports.SalesMovementReportUC(userMenuItemData);
                case 3484:
                    return new AccSalesExecutiveCommissionReportUC(userMenuItemData);
                case 3487:
                    return new SupplierPurchasesVsBalances(userMenuItemData);
                case 3520:
                    return new CustomerSalesVsBalancesReportUC(userMenuItemData);
                #endregion
                #region CRM Report
                case 3581:
                    return new RalbeFen.LandevelDynamicReports.AllMastersReportUC(userMenuItemData);
                case 3582:
                    return new RalbeFen.LandevelDynamicReports.ProductReportWithAttributesUC(userMenuItemData);
                case 3585:
                    return new RalbeFen.LandevelDynamicReports.ProductRatesReportUC(userMenuItemData);
                case 3586:
                    return new RecentProductRatesAndTaxesReportUC(userMenuItemData);
                case 3588:
                    return new ItemsReportUC(userMenuItemData);
                case 3589:
                    return new RalbeFen.LandevelDynamicReports.ProductReportUC(userMenuItemData);
                case 3590:
                    return new RalbeFen.LandevelDynamicReports.PartyReportsUC(userMenuItemData);
                case 3592:
                    return new CustomerCRMInfoAlertsReport(userMenuItemData);
                case 3593:
                    return new CustomerAccountsReportUC(userMenuItemData);
                case 3595:
                    return new ProductReorderLevelsReportUC(userMenuItemData);
                case 3601:
                    return new RalbeFen.LandevelDynamicReports.StatisticsReportNewUC(userMenuItemData);
                #endregion CRM Report
                case 3606:
                    return new SalesPriceMarkUpMarkDownReportUC(userMenuItemData);
                #region Schemes and Incentives
                case 3615:
                    return new SchemesAndIncentivesReportNewUC(userMenuItemData);
                case 3618:
                    return new RalbeFen.LandevelDynamicReports.NormalSchemesReportUC(userMenuItemData);
                case 3619:
                    return new RalbeFen.LandevelDynamicReports.ComboSchemesReportUC(userMenuItemData);
                case 3620:
                    return new RalbeFen.LandevelDynamicReports.BillSchemesReportUC(userMenuItemData);
                #endregion
                #region Loyality Report
                case 3625:
                    return new LoyalityPointsDefinationReportUC(userMenuItemData);
                case 3626:
                    return new RalbeFen.LandevelDynamicReports.Finance.LoyalityOpeningBalanceFinanceReport(userMenuItemData);
                case 3628:
                    return new LoyalityPointsDetailedReport(userMenuItemData);
                case 3631:
                    return new LoyalityPointsSummaryReport(userMenuItemData);
                case 3634:
                    return new BonusPointsListingReportUC(userMenuItemData);
                case 3636:
                    return new LoyalityCustomerInfoReportUC(userMenuItemData);
                case 3637:
                    return new LoyalityCustomerDetailsReportUC(userMenuItemData);
                case 3640:
                    return new LoyalityRedeemReportUC(userMenuItemData);
                #endregion
                #region Retail Report
                case 4502:
                    return new RalbeFen.FusilDynamicReports.RetailSalesInvoiceReportNewUC(userMenuItemData);
                case 4503:
                    return new RalbeFen.LandevelDynamicReports.RetailSalesInvoiceSummaryReportUCNew(userMenuItemData);
                case 4504:
                    return new RalbeFen.LandevelDynamicReports.BillWiseSalesSummaryReportUC(userMenuItemData);
                case 4505:
                    return new RalbeFen.LandevelDynamicReports.SupplierWiseDetailsReportUC(userMenuItemData);
                case 4506:
                    return new RetailSalesCollectionReport(userMenuItemData);
                case 4507:
                    return new RetailSalesInvoiceSummaryReportUC(userMenuItemData);
                case 4544:
                    return new RetailPOSReturnsReportUC(userMenuItemData);
                case 4545:
                    return new RalbeFen.LandevelDynamicReports.AccountingStockSearchReportUC(userMenuItemData);
                case 4546:
                    return new RalbeFen.LandevelDynamicReports.StockAgingReportNewUC(userMenuItemData);
                case 4547:
                    return new RalbeFen.LandevelDynamicReports.RetailPurchaseVoucherSummaryReportUC(userMenuItemData);
                case 4548:
                    return new RalbeFen.FusilDynamicReports.AccountingBarcodeHistoryReportUC(userMenuItemData);
                case 4550:
                    return new RalbeFen.LandevelDynamicReports.BillWisePurchaseSummaryReportUC(userMenuItemData);
                #region Retail Stock Reports
                case 4510:
                    return new RalbeFen.LandevelDynamicReports.RetailStockMovementReportUC(userMenuItemData);
                case 4512:
                    return new RalbeFen.LandevelDynamicReports.AttributeWiseStockLedgerReportUC(userMenuItemData);
                case 4516:
                    return new RalbeFen.LandevelDynamicReports.AttributeWiseStockBalancesReportUC(userMenuItemData);
                case 4517:
                    return new RalbeFen.LandevelDynamicReports.SizeWiseStockBalancesSummary(userMenuItemData);
                case 4518:
                    return new RalbeFen.LandevelDynamicReports.RetailStockDetailsReportUC(userMenuItemData);
                case 4519:
                    return new RalbeFen.LandevelDynamicReports.AttributewiseStockBalanceswithRateReportUC(userMenuItemData);
                case 4520:
                    return new RalbeFen.LandevelDynamicReports.RetailOpeningStockReportUC(userMenuItemData);
                case 4524:
                    return new PhysicalStockCheckReportUC(userMenuItemData);
                case 4526:
                    return new RalbeFen.LandevelDynamicReports.RetailBranchStockIssuesReportUC(userMenuItemData);
                case 4527:
                    return new RalbeFen.LandevelDynamicReports.PendingBranchStockIssuesReportUC(userMenuItemData);
                case 4528:
                    return new RalbeFen.FusilDynamicReports.RetailBranchStockReceiptsReportUC(userMenuItemData);
                case 4529:
                    return new RalbeFen.LandevelDynamicReports.AssigningDiscountsAndAdditionalCommissionForAgedProductsReportUC(userMenuItemData);
                case 4530:
                    return new RalbeFen.LandevelDynamicReports.RetailStockTransfersReportUC(userMenuItemData);
                case 4532:
                    return new RalbeFen.LandevelDynamicReports.RetailPurchaseVouchersReportUC(userMenuItemData);
                case 4534:
                    return new RalbeFen.LandevelDynamicReports.RetailPurchaseReturnsReportUC(userMenuItemData);
                #endregion Retail Stock Report
                #region Retail Profitability
                case 4580:
                    return new RetailNetProfitabilityReport(userMenuItemData);
                #endregion Retail Profitability
                #region Retail Figures
                case 4582:
                    return new RalbeFen.FusilDynamicReports.RetailFastMovingProductsReportUC(userMenuItemData);
                // Ids 4582 and 4584 open the same retail fast-moving report.
                case 4584:
                    return new RalbeFen.FusilDynamicReports.RetailFastMovingProductsReportUC(userMenuItemData);
                case 4590:
                    return new RalbeFen.LandevelDynamicReports.DayWiseSalesSummaryReportUC(userMenuItemData);
                case 4592:
                    return new RalbeFen.LandevelDynamicReports.DaywiseSalesSummarywithVATReportUC(userMenuItemData);
                case 4593:
                    return new RalbeFen.LandevelDynamicReports.RetailSalesConvertionReportNewUC(userMenuItemData);
                case 4594:
                    return new RalbeFen.LandevelDynamicReports.LoyalityPointsReportUC(userMenuItemData);
                case 4598:
                    return new RalbeFen.LandevelDynamicReports.SalesExecutiveCommissionReportUC(userMenuItemData);
                case 4599:
                    return new RalbeFen.LandevelDynamicReports.ProductWiseExecutiveCommissionReportUC(userMenuItemData);
                #endregion Retail Figures
                #endregion Retail Report
                #region Education Management Report
                case 4601:
                    return new ClassTimeTableReportDEUC(userMenuItemData);
                case 4603:
                    return new TeacherTimeTableReportDEUC(userMenuItemData);
                case 4604:
                    return new RalbeFen.LandevelDynamicReports.AssignClassesforAbsentTeachersReportUC(userMenuItemData);
                case 4605:
                    return new RalbeFen.LandevelDynamicReports.AssignAggregateGradeStructuresToClassReportUC(userMenuItemData);
                case 4607:
                    return new RalbeFen.LandevelDynamicReports.PendingStudentAdmissionsAdvanceReportUC(userMenuItemData);
                case 4608:
                    return new RalbeFen.LandevelDynamicReports.StudentAdmissionsAdvanceReportUC(userMenuItemData);
                case 4609:
                    return new RalbeFen.LandevelDynamicReports.AssignMarksStructureReportUC(userMenuItemData);
                case 4610:
                    return new RalbeFen.LandevelDynamicReports.AssignExamTimeTableReportUC(userMenuItemData);
                case 4611:
                    return new RalbeFen.LandevelDynamicReports.EducationManagementReports.StudentRegistrationFormReportNewUC(userMenuItemData);
                case 4612:
                    return new RalbeFen.LandevelDynamicReports.StudentAdmissionReportUC(userMenuItemData);
                case 4613:
                    return new RalbeFen.LandevelDynamicReports.MarksEntryUC(userMenuItemData);
                case 4614:
                    return new RalbeFen.LandevelDynamicReports.MarksEntryStudentWiseReportUC(userMenuItemData);
                case 4615:
                    return new RalbeFen.LandevelDynamicReports.MarksEntrySubjectWiseReportUC(userMenuItemData);
                case 4619:
                    return new RalbeFen.LandevelDynamicReports.AnnualExamReportUC(userMenuItemData);
                case 4616:
                    return new RalbeFen.LandevelDynamicReports.StudentClassTransferReportUC(userMenuItemData);
                case 4617:
                    return new RalbeFen.LandevelDynamicReports.StudentSectionTransferReportUC(userMenuItemData);
                case 4618:
                    return new RalbeFen.LandevelDynamicReports.FeeComponentWiseBalanceSummaryReportUC(userMenuItemData);
                case 4620:
                    return new RalbeFen.LandevelDynamicReports.FeeReceivablesReportUC(userMenuItemData);
                case 4621:
                    return new EduMgmtCollectionsReportUC(userMenuItemData);
                case 4622:
                    return new RalbeFen.LandevelDynamicReports.EduMgmtFeeCollectionReportUC(userMenuItemData);
                case 4623:
                    return new EduMgmtCollectionsSummaryReportUC(userMenuItemData);
                case 4624:
                    return new RalbeFen.FusilDynamicReports.FeeCollectionSummaryReportUC(userMenuItemData);
                case 4625:
                    return new MonthWiseFeeCollectionReportUC(userMenuItemData);
                case 4626:
                    return new RalbeFen.LandevelDynamicReports.EducationManagementReports.ExamFeeCollectionReport(userMenuItemData);
                case 4627:
                    return new EduMgmtTransportationReportUC(userMenuItemData);
                case 4628:
                    return new EMTransportationCancellationReportUC(userMenuItemData);
                case 4629:
                    return new FeeStatusReportUC(userMenuItemData);
                case 4630:
                    return new SuccessorsReportFCUC(userMenuItemData);
                case 4632:
                    return new RalbeFen.LandevelDynamicReports.FeeBalancesReportUC(userMenuItemData);
                case 4633:
                    return new RalbeFen.LandevelDynamicReports.DefaultorsReportUC(userMenuItemData);
                case 4634:
                    return new DefaultorsReportFCUC(userMenuItemData);
                case 4635:
                    return new RalbeFen.LandevelDynamicReports.EduMgmtFeeCancellationReportUC(userMenuItemData);
                case 4636:
                    return new RalbeFen.FusilDynamicReports.SchoolMaterialIssueReportUC(userMenuItemData);
                case 4638:
                    return new RalbeFen.LandevelDynamicReports.IssueTCReportUC(userMenuItemData);
                case 4639:
                    return new IssueBonafiedReportUC(userMenuItemData);
                case 4640:
                    return new RalbeFen.LandevelDynamicReports.StudentMasterReportUC(userMenuItemData);
                case 4644:
                    return new RalbeFen.LandevelDynamicReports.AllTeachersReportUC(userMenuItemData);
                case 4642:
                    return new RalbeFen.LandevelDynamicReports.StudentHistoryReportUC(userMenuItemData);
                case 4646:
                    return new NoticeBoardReportUC(userMenuItemData);
                case 4648:
                    return new IDCardPrintUC(userMenuItemData);
                case 4650:
                    return new ClassWiseExamReportUC(userMenuItemData);
                case 4651:
                    return new AnnualExamReportforNoticeBoardUC(userMenuItemData);
                case 4652:
                    return new ClassAndSubjectWiseExamReportUC(userMenuItemData);
                case 4653:
                    return new RalbeFen.LandevelDynamicReports.ExamResultReportUC(userMenuItemData);
                case 4654:
                    return new ClassAttendanceStatusReportUC(userMenuItemData);
                case 4656:
                    return new StudentAttendanceStatusReportUC(userMenuItemData);
                case 4665:
                    return new StaffAttendanceDailyReportUC(userMenuItemData);
                case 4668:
                    return new RalbeFen.LandevelDynamicReports.StudentsAttendanceDailyReportUC(userMenuItemData);
                case 4669:
                    return new RalbeFen.LandevelDynamicReports.StudentAttendanceSubjectWiseReportUC(userMenuItemData);
                case 4672:
                    return new RalbeFen.LandevelDynamicReports.ExamWiseAttendanceReportUC(userMenuItemData);
                case 4674:
                    return new RalbeFen.LandevelDynamicReports.StudentMonthlyAttendanceReportUC(userMenuItemData);
                case 4675:
                    return new RalbeFen.LandevelDynamicReports.StudentSMSSentDetailsForAttendanceReportUC(userMenuItemData);
                case 4676:
                    return new RalbeFen.LandevelDynamicReports.IssueHallTicketsReportUC(userMenuItemData);
                case 4678:
                    return new RalbeFen.LandevelDynamicReports.BooksIssuetoStudentReportUC(userMenuItemData);
                case 4679:
                    return new RalbeFen.LandevelDynamicReports.BooksReceivedfromStudentReportUC(userMenuItemData);
                case 4680:
                    return new RalbeFen.LandevelDynamicReports.PendingBooksReportUC(userMenuItemData);
                #endregion Education Management Report
                #region Hotel Management Report
                case 4691:
                    return new OccupiedCustomersStatusReportUC(userMenuItemData);
                case 4692:
                    return new RoomCurrentStatusReport(userMenuItemData);
                case 4693:
                    return new RoomAvailabilityGraphReportUC(userMenuItemData);
                case 4694:
                    return new RoomCheckInReport(userMenuItemData);
                case 4695:
                    return new CompanyWiseCheckOutReportUC(userMenuItemData);
                case 4696:
                    return new RoomCheckOutReport(userMenuItemData);
                case 4697:
                    return new RoomStatusUpdationReport(userMenuItemData);
                case 4698:
                    return new RoomReservationReport(userMenuItemData);
                case 4699:
                    return new PendingReservationReportUC(userMenuItemData);
                case 4700:
                    return new DayWiseRevenueReport(userMenuItemData);
                case 4701:
                    return new RoomTransferReport(userMenuItemData);
                case 4702:
                    return new RoomServicesReport(userMenuItemData);
                case 4703:
                    return new RoomOccupancyReport(userMenuItemData);
                case 4704:
                    return new RSUserWiseCollectionsReportUC(userMenuItemData);
                case 4705:
                    return new RoomCollectionReport(userMenuItemData);
                case 4706:
                    return new RoomCollectionSummaryReport(userMenuItemData);
                case 4707:
                    return new RoomReceiptsReport(userMenuItemData);
                case 4708:
                    return new RoomsToBeCheckOutReportUC(userMenuItemData);
                case 4709:
                    return new PartyReceivablesReport(userMenuItemData);
                case 4710:
                    return new HotelDayEndCollectionReportUC(userMenuItemData);
                case 4711:
                    return new CustomerInfoReport(userMenuItemData);
                case 4715:
                    return new RoomReservationCancellationReportUC(userMenuItemData);
                case 4717:
                    return new RoomServicesSummaryReportUC(userMenuItemData);
                #region Laundry Management
                case 4721:
                    return new LaundryReceiptsReportUC(userMenuItemData);
                case 4722:
                    return new PendingLaundryReceiptsReportUC(userMenuItemData);
                case 4724:
                    return new LaundryCancellationReportUC(userMenuItemData);
                #endregion Laundry Managemet
                #region Conference Hall
                case 4728:
                    return new ConferenceHallBookingReportUC(userMenuItemData);
                case 4731:
                    return new ConferenceHallCheckInReportUC(userMenuItemData);
                case 4732:
                    return new ConferenceHallCheckOutReportUC(userMenuItemData);
                case 4735:
                    return new PoliceStationReportUC(userMenuItemData);
                case 4737:
                    return new HotelRoomDailySalesReportUC(userMenuItemData);
                case 4739:
                    return new RalbeFen.LandevelDynamicReports.DailyRoomSalesAndRevenueReportUC(userMenuItemData);
                case 4740:
                    return new RoomSalesAndRevenueReportUC(userMenuItemData);
                #endregion
                #endregion
                #region Restaurant Reports
                case 4755:
                    return new KOTReport(userMenuItemData);
                case 4760:
                    return new KOTCancellationsReport(userMenuItemData);
                case 4763:
                    return new KOTPendingsReportUC(userMenuItemData);
                case 4765:
                    return new ItemTransferReportUC(userMenuItemData);
                case 4770:
                    return new KOTBillsDetailedReport(userMenuItemData);
                case 4771:
                    return new KOTBillsSummaryReport(userMenuItemData);
                case 4773:
                    return new KOTBillPendingsReportUC(userMenuItemData);
                case 4774:
                    return new KOTBillAndCollectionSummaryReportUC(userMenuItemData);
                case 4775:
                    return new KOTBillsCollectionsReport(userMenuItemData);
                case 4776:
                    return new KOTBillCollectionsSummaryReportUC(userMenuItemData);
                case 4777:
                    return new TakeAwayReport(userMenuItemData);
                case 4779:
                    return new TakeAwaySummaryReportUC(userMenuItemData);
                case 4780:
                    return new HomeDeliveryReport(userMenuItemData);
                case 4781:
                    return new StockAdjustmentsReport(userMenuItemData);
                case 4783:
                    return new DepartmentWiseSalesAndInventoryReportUC(userMenuItemData);
                case 4784:
                    return new TopSellersReport(userMenuItemData);
                case 4786:
                    return new ItemWiseSalesReportUC(userMenuItemData);
                case 4787:
                    return new KitchenDepartmentWiseSalesReportUC(userMenuItemData);
                case 4788:
                    return new RalbeFen.LandevelDynamicReports.DaySummaryReportUC(userMenuItemData);
                case 4790:
                    return new DayEndClosingReportForHotelKotUC(userMenuItemData);
                case 4791:
                    return new DayEndStatusReportUC(userMenuItemData);
                case 4792:
                    return new SalesSummaryUserWiseReportUC(userMenuItemData);
                case 4794:
                    return new UserWiseCollectionsReportUC(userMenuItemData);
                case 4796:
                    return new UserWiseCollectionsDetailedReportUC(userMenuItemData);
                case 4797:
                    return new ProductCostEstimationReportUC(userMenuItemData);
                case 4798:
                    return new SalesReportWithConsumptionCostingUC(userMenuItemData);
                #endregion Restaurant Reports
                case 4901:
                    return new VehicleOpeningStockReportUC(userMenuItemData);
                case 4903:
                    return new ChassisNoHistoryReportUC(userMenuItemData);
                #region Outlet Reports
                case 4802:
                    return new SMOpeningStockReportUC(userMenuItemData);
                case 4809:
                    return new SMGoodsReceiptsReportUC(userMenuItemData);
                case 4810:
                    return new SMPurchaseVouchersReportUC(userMenuItemData);
                case 4812:
                    return new SMPackagingReportUC(userMenuItemData);
                case 4815:
                    return new SMPOSReportUC(userMenuItemData);
                case 4816:
                    return new SMPOSReturnsReportUC(userMenuItemData);
                case 4818:
                    return new SMPurchaseReturnsReportUC(userMenuItemData);
                case 4819:
                    return new SMGoodsReturnsReportUC(userMenuItemData);
                case 4820:
                    return new SMExcessReportUC(userMenuItemData);
                case 4821:
                    return new SMShortagesReportUC(userMenuItemData);
                case 4824:
                    return new SMStockTransferOutReportUC(userMenuItemData);
                case 4825:
                    return new SMPendingStockTransferOutReportUC(userMenuItemData);
                case 4826:
                    return new SMStockTransferINReportUC(userMenuItemData);
                case 4830:
                    return new SMStockLedgerReportUC(userMenuItemData);
                case 4831:
                    return new SMStockLedgerWithSummaryReportUC(userMenuItemData);
                case 4834:
                    return new SMStockBalancesReportUC(userMenuItemData);
                case 4835:
                    return new SMStockBalancesWithBarcodesReportUC(userMenuItemData);
                case 4842:
                    return new SMBarcodeHistoryReportUC(userMenuItemData);
                case 4844:
                    return new SMStockSearchReportUC(userMenuItemData);
                case 4846:
                    return new SMModifyBarcodesReportUC(userMenuItemData);
                case 4847:
                    return new SMPurchaseVouchersSummaryReportUC(userMenuItemData);
                case 4850:
                    return new SMCollectionReportUC(userMenuItemData);
                case 4851:
                    return new SMCollectionSummaryReportUC(userMenuItemData);
                case 4853:
                    return new SMSalesSummaryReportUC(userMenuItemData);
                case 4855:
                    return new SMNetSalesSummaryReportUC(userMenuItemData);
                case 4857:
                    return new RalbeFen.FusilDynamicReports.DayEndReportUC(userMenuItemData);
                case 4858:
                    return new RalbeFen.LandevelDynamicReports.SMDayEndClosingReportUC(userMenuItemData);
                case 4860:
                    return new SMStockValuationReportUC(userMenuItemData);
                case 4862:
                    return new SMItemWiseProfitabilityReportUC(userMenuItemData);
                case 4864:
                    return new SMPhysicalStockCheckReportUC(userMenuItemData);
                case 4865:
                    return new SMHoldedTransactionReportUC(userMenuItemData);
                case 4867:
                    return new SMPendingHoldedTransactionReportUC(userMenuItemData);
                case 4868:
                    return new SMHoldTransactionCancellationReportUC(userMenuItemData);
                #endregion Outlet Reports
                #region Automobile Module
                case 4904:
                    return new VehiclePurchaseOrdersReportUC(userMenuItemData);
                case 4905:
                    return new RalbeFen.LandevelDynamicReports.VehiclePendingPurchaseOrdersReportUC(userMenuItemData);
                case 4906:
                    return new RalbeFen.LandevelDynamicReports.VehicleReceiptsReportUC(userMenuItemData);
                case 4907:
                    return new RalbeFen.LandevelDynamicReports.VehiclePendingMaterialReceiptsReportUC(userMenuItemData);
                case 4908:
                    return new VehiclePurchaseVouchersReportUC(userMenuItemData);
                case 4909:
                    return new RalbeFen.LandevelDynamicReports.VehiclePurchaseBookReportUC(userMenuItemData);
                case 4910:
                    return new VehiclePurchaseOrdersCancellationReportUC(userMenuItemData);
                case 4912:
                    return new VehicleReturnsReportUC(userMenuItemData);
                case 4914:
                    return new VehiclePurchaseReturnsReportUC(userMenuItemData);
                case 4916:
                    return new PurchaseBookWithTaxesDetailedAllReportUC(userMenuItemData);
                case 4918:
                    return new PDIJobcardBookingReportUC(userMenuItemData);
                case 4920:
                    return new PDISparesIssuesReportUC(userMenuItemData);
                case 4922:
                    return new PDISparesReturnsReportUC(userMenuItemData);
                case 4924:
                    return new ClosePDIJobcardReportUC(userMenuItemData);
                case 4926:
                    return new PDIClaimSentReportUC(userMenuItemData);
                case 4928:
                    return new PDIClaimReceivedReportUC(userMenuItemData);
                case 4932:
                    return new VehicleProformaReportUC(userMenuItemData);
                case 4934:
                    return new VehicleBookingsReportUC(userMenuItemData);
                case 4935:
                    return new VehiclePendingSalesOrderReportUC(userMenuItemData);
                case 4937:
                    return new VehiclePendingDeliveriesReportUc(userMenuItemData);
                case 4936:
                    return new VehicleDeliveriesReportUC(userMenuItemData);
                case 4938:
                    return new VehicleSalesInvoicesReportUC(userMenuItemData);
                case 4939:
                    return new RalbeFen.LandevelDynamicReports.VehicleSalesBookReportUC(userMenuItemData);
                case 4940:
                    return new VehicleBookingsCancellationReportUC(userMenuItemData);
                case 4942:
                    return new VehicleDeliveryReturnsReportUC(userMenuItemData);
                case 4944:
                    return new VehicleSalesReturnsReportUC(userMenuItemData);
                case 4946:
                    return new SalesBookWithTaxesDetailedAllReportUC(userMenuItemData);
                case 4948:
                    return new ChassisNoWiseVehicleSalesInvoicesReportUC(userMenuItemData);
                case 4951:
                    return new RalbeFen.LandevelDynamicReports.ServiceAppointmentsReportUC(userMenuItemData);
                case 4952:
                    return new RalbeFen.LandevelDynamicReports.PendingServiceAppointMentReportUC(userMenuItemData);
                case 4953:
                    return new RalbeFen.FusilDynamicReports.ServiceEstimationsReportUC(userMenuItemData);
                case 4954:
                    return new RalbeFen.LandevelDynamicReports.JobcardBookingsReportUC(userMenuItemData);
                case 4955:
                    return new JobcardBookingCancellationReportUC(userMenuItemData);
                case 4956:
                    return new RalbeFen.LandevelDynamicReports.SparesRequestReportUC(userMenuItemData);
                case 4957:
                    return new RalbeFen.LandevelDynamicReports.SparesIssuesReportUC(userMenuItemData);
                case 4958:
                    return new RalbeFen.LandevelDynamicReports.PendingSparesIssuesReportUC(userMenuItemData);
                case 4959:
                    return new RalbeFen.LandevelDynamicReports.SparesReturnsReportUC(userMenuItemData);
                case 4960:
                    return new JobCardInvoicesSummaryReport(userMenuItemData);
                case 4961:
                    return new RalbeFen.LandevelDynamicReports.JobcardInvoicesReportUC(userMenuItemData);
                case 4962:
                    return new RalbeFen.LandevelDynamicReports.JobCardStatusReportUC(userMenuItemData);
                case 4963:
                    return new RalbeFen.LandevelDynamicReports.ServiceAppointmentCancelationReportUC(userMenuItemData);
                case 4964:
                    return new JobcardInvoiceReturnsReportUC(userMenuItemData);
                case 4965:
                    return new RalbeFen.FusilDynamicReports.PendingSparesRequestReportUC(userMenuItemData);
                case 4967:
                    return new RalbeFen.LandevelDynamicReports.WarrantyClaimsReportUC(userMenuItemData);
                case 4968:
                    return new RalbeFen.LandevelDynamicReports.PendingWarrantyClaimsReportUC(userMenuItemData);
                case 4969:
                    return new RalbeFen.LandevelDynamicReports.WarrantyClaimsReceivedReportUC(userMenuItemData);
                case 4971:
                    return new RalbeFen.LandevelDynamicReports.QualityCheckReportUC(userMenuItemData);
                case 4973:
                    return new VehicleServiceReceiptsReportUC(userMenuItemData);
                case 4974:
                    return new RalbeFen.LandevelDynamicReports.ReceiveDocumentsReportUC(userMenuItemData);
                case 4975:
                    return new RalbeFen.LandevelDynamicReports.PendingReceivedDoucumentsReportUC(userMenuItemData);
                case 4976:
                    return new RalbeFen.LandevelDynamicReports.InsuranceCompanyEstimationReportUC(userMenuItemData);
                case 4977:
                    return new RalbeFen.LandevelDynamicReports.InsuranceCompanyProformaInvoiceReportUC(userMenuItemData);
                case 4978:
                    return new ServiceRemindersReportUC(userMenuItemData);
                case 4979:
                    return new InsuranceRemaindersReport(userMenuItemData);
                case 4982:
                    return new VehicleServiceTrackingReport(userMenuItemData);
                case 4984:
                    return new CustomerLostTrackingReport(userMenuItemData);
                case 4986:
                    return new AutoCustomerInfoReport(userMenuItemData);
                case 4988:
                    return new FeedBackFromCusomerReport(userMenuItemData);
                case 4991:
                    return new JobCardInvoiceWithGSTDetailedReportUC(userMenuItemData);
                case 4992:
                    return new JobCardInvoiceWithIGSTDetailedReportUC(userMenuItemData);
                case 5000:
                    return new VehicleStockLedgerReportUC(userMenuItemData);
                case 5004:
                    return new VehicleStockBalanceReportUC(userMenuItemData);
                case 5006:
                    return new VehicleStockBalanceSummaryReportUC(userMenuItemData);
                case 5008:
                    return new VehicleStockBalanceColorWiseReportUC(userMenuItemData);
                case 5010:
                    return new VehicleStockBalanceWithChassisNosReportUC(userMenuItemData);
                case 5012:
                    return new VehicleStockValuationReportUC(userMenuItemData);
                case 5014:
                    return new VehicleStockInOutReportUC(userMenuItemData);
                case 5016:
                    return new VehicleWiseProfitabilityReportUC(userMenuItemData);
                case 5020:
                    return new VehicleTransferToBranchReportUC(userMenuItemData);
                case 5021:
                    return new PendingVehicleTransferToBranchReportUC(userMenuItemData);
                case 5022:
                    return new VehicleReceivedFromBranchReportUC(userMenuItemData);
                case 5025:
                    return new VehicleAgingReportUC(userMenuItemData);
                case 5101:
                    return new RalbeFen.LandevelDynamicReports.TokenInReportUC(userMenuItemData);
                case 5103:
                    return new RalbeFen.LandevelDynamicReports.TokenOutReportUC(userMenuItemData);
                case 5105:
                    return new RalbeFen.LandevelDynamicReports.PendingVehiclesReportUC(userMenuItemData);
                case 5107:
                    return new RalbeFen.LandevelDynamicReports.UserWiseDailyCollectionReportUC(userMenuItemData);
                case 5109:
                    return new RalbeFen.LandevelDynamicReports.UserSettlementReportUC(userMenuItemData);
                case 5111:
                    return new RalbeFen.LandevelDynamicReports.SettlementReportUC(userMenuItemData);
                case 5113:
                    return new UserShiftWiseVehicleInAndOutReportUC(userMenuItemData);
                #endregion Automobile Module
                #region TMS
                case 5151:
                    return new ComissionBookingReportUC(userMenuItemData);
                case 5152:
                    return new PendingComissionBookingReportUC(userMenuItemData);
                case 5153:
                    return new BillToCustomerReportUC(userMenuItemData);
                case 5176:
                    return new GatePassReportUC(userMenuItemData);
                case 5177:
                    return new PendingGatePassReportUC(userMenuItemData);
                case 5178:
                    return new LorryReceiptsReportUC(userMenuItemData);
                case 5179:
                    return new PendingLorryReceiptsUC(userMenuItemData);
                case 5180:
                    return new TransportContractReportUC(userMenuItemData);
                case 5181:
                    return new LorryReceiptsSummaryReportUC(userMenuItemData);
                case 5182:
                    return new RackHandlingReportUC(userMenuItemData);
                case 5183:
                    return new RackHandlingSummaryReportUC(userMenuItemData);
                case 5184:
                    return new LoadingAndUnloadingReportUC(userMenuItemData);
                #endregion TMS
                #region Public Works
                case 5203:
                    return new AddSanctionedWorksReportUC(userMenuItemData);
                case 5204:
                    return new PendingAddSanctionedWorksReportUC(userMenuItemData);
                case 5207:
                    return new ExpenditureReportUC(userMenuItemData);
                case 5209:
                    return new CloseSanctionedWorksReportUC(userMenuItemData);
                case 5211:
                    return new RefundExpenditureReportUC(userMenuItemData);
                case 5213:
                    return new BudgetReportUC(userMenuItemData);
                case 5215:
                    return new ExpenditureMonthlyReportUC(userMenuItemData);
                case 5217:
                    return new SanctionedWorkProgressReportUC(userMenuItemData);
                #endregion Public Works
                #region Performance Management
                case 5258:
                    return new RalbeFen.LandevelDynamicReports.ShopPerformanceScoringReportUC(userMenuItemData);
                case 5259:
                    return new RalbeFen.LandevelDynamicReports.MonthlyIncentivesReportUC(userMenuItemData);
                #endregion PMS
                #region HR & Payroll Reports
                case 5445:
                    return new RalbeFen.LandevelDynamicReports.EmployeeMasterReportUC(userMenuItemData);
                case 5446:
                    return new RalbeFen.LandevelDynamicReports.EmployeeJoiningReportUC(userMenuItemData);
                case 5450:
                    return new RalbeFen.LandevelDynamicReports.EmployeeOpeningInfoReportUC(userMenuItemData);
                case 5453:
                    return new EmployeePeriodicAttendanceReportUC(userMenuItemData);
                case 5456:
                    return new ProcessLeaveApplicationReportUC(userMenuItemData);
                case 5459:
                    return new EmployeeOverTimeUC(userMenuItemData);
                case 5462:
                    return new RalbeFen.LandevelDynamicReports.EmployeePaySlipReportUC(userMenuItemData);
                case 5463:
                    return new RalbeFen.LandevelDynamicReports.PayslipListingReportUC(userMenuItemData);
                case 5464:
                    return new RalbeFen.LandevelDynamicReports.MonthlyWisePaySlipSummaryReportUC(userMenuItemData);
                case 5465:
                    return new EmployeePaySlipSummaryReportUC(userMenuItemData);
                case 5466:
                    return new PayslipsSummaryReportUC(userMenuItemData);
                case 5467:
                    return new RalbeFen.LandevelDynamicReports.HoldPayslipsReportUC(userMenuItemData);
                case 5468:
                    return new UnHoldPaySlipReportUC(userMenuItemData);
                case 5470:
                    return new LeaveBalanceReportUC(userMenuItemData);
                case 5472:
                    return new RalbeFen.LandevelDynamicReports.AdhocEarningsAndDeductionsReportUC(userMenuItemData);
                // Ids 5466 and 5473 open the same payslip summary report.
                case 5473:
                    return new PayslipsSummaryReportUC(userMenuItemData);
                case 5475:
                    return new PAYEReportUC(userMenuItemData);
                case 5477:
                    return new PFContributionReportUC(userMenuItemData);
                case 5480:
                    return new SalaryRevisionsReportUC(userMenuItemData);
                case 5482:
                    return new EmployementRevisionsReportUC(userMenuItemData);
                case 5484:
                    return new PayRollLoansListingReportUC(userMenuItemData);
                case 5485:
                    return new PayRollPendigLoansReportUC(userMenuItemData);
                case 5487:
                    return new PayRollDeductedLoansReportUC(userMenuItemData);
                case 5488:
                    return new RalbeFen.FusilDynamicReports.EmployeeLoanLedgerReportUC(userMenuItemData);
                case 5489:
                    return new PayRollAdvancesListingReportUC(userMenuItemData);
                case 5490:
                    return new PayRollPendigAdvancesReportUC(userMenuItemData);
                case 5492:
                    return new PayRollDeductedAdvancesReportUC(userMenuItemData);
                // Ids 5488 and 5495 open the same loan ledger report.
                case 5495:
                    return new RalbeFen.FusilDynamicReports.EmployeeLoanLedgerReportUC(userMenuItemData);
                #endregion HR & Payroll
                #region Hospital Management
                case 5500:
                    return new HSPMedicinesOpeningStockReportUC(userMenuItemData);
                case 5501:
                    return new HSPAppointmentsBookingReportUC(userMenuItemData);
                case 5502:
                    return new HSPPendingAppointmentsBookingReportUC(userMenuItemData);
                case 5503:
                    return new HSPAppointmentsBookingCancellationReportUC(userMenuItemData);
                case 5504:
                    return new HSPOutPatientsReportUC(userMenuItemData);
                case 5505:
                    return new HSPPendingOutPatientReceiptsReportUC(userMenuItemData);
                case 5506:
                    return new HSPOutPatientsReceiptsReportUC(userMenuItemData);
                case 5507:
                    return new HSPInPatientsReportUC(userMenuItemData);
                case 5508:
                    return new HSPAdmittedPatientsReportUC(userMenuItemData);
                case 5509:
                    return new HSPAdmittedPatientsDetailReportUC(userMenuItemData);
                case 5510:
                    return new RalbeFen.LandevelDynamicReports.HSPPatientSearchReportUC(userMenuItemData);
                case 5511:
                    return new HSPLedgerReportUC(userMenuItemData);
                case 5512:
                    return new HSPInvestigationsRequestReportUC(userMenuItemData);
                case 5513:
                    return new HSPInvestigationsRequestCancellationPendingReportUC(userMenuItemData);
                case 5514:
                    return new HSPInvestigationsRequestsCancellationReportUC(userMenuItemData);
                case 5515:
                    return new HSPInvestigationResultStatusReportUC(userMenuItemData);
                case 5516:
                    return new HSPInvestigationsReceiptsReportUC(userMenuItemData);
                case 5517:
                    return new RalbeFen.LandevelDynamicReports.HospitalManagementReports.HSPInvestigationsPendingBillCollectionReportUC(userMenuItemData);
                case 5518:
                    return new HSPInvestigationsResultReportUC(userMenuItemData);
                case 5519:
                    return new RalbeFen.LandevelDynamicReports.HospitalManagementReports.HSPInvestigationsPendingBillsReportUC(userMenuItemData);
                case 5520:
                    return new HSPMedicinesPurchaseVoucherReportUC(userMenuItemData);
                case 5521:
                    return new HSPMedicinesPurchaseReturnsReportUC(userMenuItemData);
                case 5522: return new HSPMedicinesRequestReportUC(userMenuItemData);
                case 5523: return new PendingMedicinesRequestsReportUC(userMenuItemData);
                case 5524: return new HSPMedicinesRequestsCancellationsReportUC(userMenuItemData);
                case 5526:
                    return new HSPMedicinesSalesReportUC(userMenuItemData);
                case 5527:
                    return new RalbeFen.LandevelDynamicReports.HospitalManagementReports.HoldedHospitalManagementReportUC(userMenuItemData);
                case 5528:
                    return new HSPMedicinesReturnReportUC(userMenuItemData);
                case 5529:
                    return new HSPPatientReceiptsRequestReportUC(userMenuItemData);
                #region OPReceipts
                case 5530:
                    return new HSPPatientReceiptsReportUC(userMenuItemData);
                case 5531:
                    return new HSPOotPatientWithNextDateAppoinmentReportUC(userMenuItemData);
                #endregion OPReceipts
                case 5532:
                    return new HSPPatientPaymentReportUC(userMenuItemData);
                case 5533:
                    return new HSPOPOtherServicesReceiptsReportUC(userMenuItemData);
                #region Room Allocation
                case 5534:
                    return new RalbeFen.LandevelDynamicReports.HSPRoomAllocationsReportUC(userMenuItemData);
                case 5536:
                    return new RalbeFen.LandevelDynamicReports.HSPRoomTransfersReportUC(userMenuItemData);
                case 5537:
                    return new HSPRoomStatusReportUC(userMenuItemData);
                #endregion rooms Alloction
                case 5538:
                    return new HSPOtherServicesRequestsReportUC(userMenuItemData);
                case 5539:
                    return new HSPPendingOtherServicesRequestsReportUC(userMenuItemData);
                case 5540:
                    return new HSPOtherServicesRequestCancellationsReportUC(userMenuItemData);
                case 5542:
                    return new HSPOtherServicesReceiptsReportUC(userMenuItemData);
                case 5543:
                    return new HSPPendingPatientRecieptsRequestReportUC(userMenuItemData);
                case 5544:
                    return new HSPPatientRecieptsRequestCancellationsReportUC(userMenuItemData);
                case 5546:
                    return new HSPOperationsBookingsReportUC(userMenuItemData);
                case 5547:
                    return new HSPPendingOperationBookingsReportUC(userMenuItemData);
                case 5549:
                    return new HSPOperationsBookingsCancellations(userMenuItemData);
                case 5551:
                    return new HSPOperationsReceiptsReportUC(userMenuItemData);
                case 5552:
                    return new HSPPendingOperationsReceiptsReportUC(userMenuItemData);
                case 5555:
                    return new HSPDoctorsVisitRequestReportUC(userMenuItemData);
                case 5556:
                    return new HSPPendingDoctorsVisitRequestReportUC(userMenuItemData);
                case 5557:
                    return new HSPDoctorsVisitCancellationReportUC(userMenuItemData);
                case 5560:
                    return new HSPDoctorsVisitReport(userMenuItemData);
                case 5561:
                    return new HSPPendingDoctorsVisitReportUC(userMenuItemData);
                case 5565:
                    return new HSPFinalBillReportUC(userMenuItemData);
                case 5570:
                    return new HSPDischargeSummaryReportUC(userMenuItemData);
                case 5575:
                    return new HSPCollectionReportUC(userMenuItemData);
                case 5578:
                    return new HSPMedicinesSalesSummaryReportUC(userMenuItemData);
                #endregion Hospital Management
                #region Manufacturing
                case 5630:
                    return new OpeningStockTunnageReportUC(userMenuItemData);
                case 5631:
                    return new ProductionOpeningStockReportUC(userMenuItemData);
                case 5632:
                    return new ProductionExcessReportUC(userMenuItemData);
                case 5633:
                    return new ProductionShortagesReportUC(userMenuItemData);
                case 5634:
                    return new ProductionInternalConsumptionReportUC(userMenuItemData);
                case 5635:
                    return new ProductionStockTransfersReportUC(userMenuItemData);
                case 5637:
                    return new ProductionStockTransferToBranchReportUC(userMenuItemData);
                case 5638:
                    return new ProductionPendingStockTransferToBranchReportUC(userMenuItemData);
                case 5639:
                    return new ProductionStockReceivedFromBranchReportUC(userMenuItemData);
                case 5641:
                    return new ProductionProformaPurchasesReportUC(userMenuItemData);
                case 5643:
                    return new RalbeFen.LandevelDynamicReports.Production.ProductionPurchaseEnquiryReportUC(userMenuItemData);
                case 5645:
                    return new RalbeFen.LandevelDynamicReports.Production.ProductionPurchaseQuotationReportUC(userMenuItemData);
                case 5647:
                    return new RalbeFen.LandevelDynamicReports.Production.ProductionCompareQuotationReportUC(userMenuItemData);
                case 5649:
                    return new RalbeFen.LandevelDynamicReports.ProductionPurchaseOrdersReportUC(userMenuItemData);
                case 5650:
                    return new RalbeFen.LandevelDynamicReports.ProductionPendingPurchaseOrdersReportUC(userMenuItemData);
                case 5651:
                    return new RalbeFen.LandevelDynamicReports.ProductionMaterialReceiptsReportUC(userMenuItemData);
                case 5652:
                    return new RalbeFen.LandevelDynamicReports.ProductionPendingMaterialReceiptsReportUC(userMenuItemData);
                case 5653:
                    return new RalbeFen.LandevelDynamicReports.ProductionPurchaseVouchersReportUC(userMenuItemData);
                case 5654:
                    return new RalbeFen.LandevelDynamicReports.ProductionPurchaseVouchersWithCostReportUC(userMenuItemData);
                case 5655:
                    return new ProductionAdditionalDiscAndPurchaseReportUC(userMenuItemData);
                case 5656:
                    return new RalbeFen.LandevelDynamicReports.Production.ProductionEnquiryCancellationsReportUC(userMenuItemData);
                case 5657:
                    return new RalbeFen.LandevelDynamicReports.Production.ProductionCancelQuotationsReportUC(userMenuItemData);
                case 5659:
                    return new RalbeFen.LandevelDynamicReports.ProductionPurchaseOrderCancellationReportUC(userMenuItemData);
                case 5661:
                    return new RalbeFen.LandevelDynamicReports.ProductionMaterialReturnsReportUC(userMenuItemData);
                case 5663:
                    return new RalbeFen.LandevelDynamicReports.ProductionPurchaseReturnsReportUC(userMenuItemData);
                case 5664:
                    return new ProductionAdditionalDiscountReceiptsReportUC(userMenuItemData);
                case 5665:
                    return new RalbeFen.LandevelDynamicReports.ProductionPurchaseBookReportUC(userMenuItemData);
                case 5667:
                    return new CapitalGoodExiceCGReportUC(userMenuItemData);
                case 5669:
                    return new PendingAdditionalDiscAndPurchaseReportUC(userMenuItemData);
                case 5863:
                    return new OpeningBalanceMouldWiseReportUC(userMenuItemData);
                case 5868:
                    return new PendingBalancesMouldWiseReportUC(userMenuItemData);
                case 5685:
                    return new ProductionProductionPlanningReportUC(userMenuItemData);
                case 5686:
                    return new RalbeFen.LandevelDynamicReports.Production.ProductionProductionOrderReportUC(userMenuItemData);
                case 5687:
                    return new ProductionMaterialIndentAgainestProductionOrderReportUC(userMenuItemData);
                case 5689:
                    return new ProductionMaterialIssuesForProductionReportUC(userMenuItemData);
                case 5690:
                    return new RalbeFen.FusilDynamicReports.Production.ProductionMaterialReceiptsAgainstOrderReportUC(userMenuItemData);
                case 5692:
                    return new ProductionCloseProductionOrderReportUC(userMenuItemData);
                case 5693: return new ProductionMaterialIndentCancellationReportUC(userMenuItemData);
                case 5694:
                    return new MachineBreakDownRegisterReportUC(userMenuItemData);
                case 5695:
                    return new ProductionAssaignStandardRatesToInventoryReportUC(userMenuItemData);
                case 5696:
                    return new AssignStandardRatestoFinishedProductsReportUC(userMenuItemData);
                case 5697:
                    return new RalbeFen.LandevelDynamicReports.Production.PendingProductionProductionOrderReportUC(userMenuItemData);
                case 5698:
                    return new PendingProductionMaterialIndentsReportUC(userMenuItemData);
                case 5699:
                    return new PendingCloseProductionOrderReportUC(userMenuItemData);
                case 5704:
                    return new ProductionTunnageReportUC(userMenuItemData);
                case 5670:
                    return new RalbeFen.LandevelDynamicReports.ProductionProformaSalesReportUC(userMenuItemData);
                case 5672:
                    return new RalbeFen.LandevelDynamicReports.ProductionSalesOrdersReportUC(userMenuItemData);
                case 5673:
                    return new RalbeFen.LandevelDynamicReports.ProductionPendingSalesOrdersReportUC(userMenuItemData);
                case 5674:
                    return new RalbeFen.LandevelDynamicReports.ProductionDeliveriesReportUC(userMenuItemData);
                case 5675:
                    return new RalbeFen.LandevelDynamicReports.ProductionPendingDeliveriesReportUC(userMenuItemData);
                case 5676:
                    return new RalbeFen.LandevelDynamicReports.ProductionSalesInvoicesReportUC(userMenuItemData);
                case 5678:
                    return new RalbeFen.LandevelDynamicReports.ProductionSalesOrdersCancellationReportUC(userMenuItemData);
                case 5680:
                    return new RalbeFen.LandevelDynamicReports.ProductionDeliveryReturnsReportUC(userMenuItemData);
                case 5682:
                    return new RalbeFen.LandevelDynamicReports.ProductionSalesReturnsReportUC(userMenuItemData);
                case 5683:
                    return new SalesTunnageReportUC(userMenuItemData);
                case 5684:
                    return new RalbeFen.FusilDynamicReports.ProductionSalesBookReportUC(userMenuItemData);
                case 5701:
                    return new ProductionPowerConsumptionReportUC(userMenuItemData);
                case 5702:
                    return new ProductionLogSheetReportUC(userMenuItemData);
                case 5705:
                    return new RalbeFen.LandevelDynamicReports.Production.RG1DailyStockAccountReportUC(userMenuItemData);
                case 5706:
                    return new RalbeFen.LandevelDynamicReports.Production.RG23APart1ReportUC(userMenuItemData);
                case 5707:
                    return new RalbeFen.LandevelDynamicReports.Production.RG23APart2ReportUC(userMenuItemData);
                case 5708:
                    return new RalbeFen.LandevelDynamicReports.Production.RG23CPart1ReportUC(userMenuItemData);
                case 5709:
                    return new RalbeFen.LandevelDynamicReports.Production.RG23CPart2ReportUC(userMenuItemData);
                case 5710:
                    return new RalbeFen.LandevelDynamicReports.Production.ProductionPersonalLedgerAccountReportUC(userMenuItemData);
                case 5711:
                    return new RalbeFen.LandevelDynamicReports.Production.ProductionTaxPaymentsReportUC(userMenuItemData);
                case 5713:
                    return new JobworkIssuedReportUC(userMenuItemData);
                case 5714:
                    return new JobworkReceivedReportUC(userMenuItemData);
                case 5715:
                    return new RalbeFen.LandevelDynamicReports.Production.FormER1ReportUC(userMenuItemData);
                case 5850:
                    return new RalbeFen.LandevelDynamicReports.Production.Production.ServiceTaxPaymentsReportUC(userMenuItemData);
                case 5851:
                    return new CFormReceiptsReportUC(userMenuItemData);
                case 5852:
                    return new PendingCFormReceiptsReportUC(userMenuItemData);
                case 5853:
                    return new CFormPaymentsReportUC(userMenuItemData);
                case 5854:
                    return new PendingCFormPaymentsReportUC(userMenuItemData);
                case 5857:
                    return new FFormReceiptsReportUC(userMenuItemData);
                case 5858:
                    return new PendingFFormReceiptsReportUC(userMenuItemData);
                case 5859:
                    return new FFormIssuesReportUC(userMenuItemData);
                case 5860:
                    return new PendingFFormIssuesReportUC(userMenuItemData);
                case 5862:
                    return new RalbeFen.LandevelDynamicReports.Production.FormER6ReportUC(userMenuItemData);
                case 5865:
                    return new ProductionDeliveriesNewReportUC(userMenuItemData);
                case 5867:
                    return new PendingProductionDeliveriesNewReportUC(userMenuItemData);
                case 5869:
                    return new GoodsReturnedAgainestDeliveryReportUC(userMenuItemData);
                case 5716:
                    return new ProductionStockLedgerReportUC(userMenuItemData);
                case 5718:
                    return new ProductionStockBalancesReportUC(userMenuItemData);
                case 5719:
                    return new CostSheetComparisonReportUC(userMenuItemData);
                case 5720:
                    return new RalbeFen.LandevelDynamicReports.CostSheetReportUC(userMenuItemData);
                case 5721:
                    return new FinishedGoodCostingUC(userMenuItemData);
                case 5722:
                    return new FinishedGoodCostingReportUC(userMenuItemData);
                case 5745:
                    return new ProductionDailyStockStatementReportUC(userMenuItemData);
                case 5746:
                    return new FGCostingReportUC(userMenuItemData);
                case 5748:
                    return new MasterBatchReconsilationReportUC(userMenuItemData);
                case 5723:
                    return new RalbeFen.LandevelDynamicReports.Production.JobworkPlanningReportUC(userMenuItemData);
                case 5724:
                    return new RalbeFen.LandevelDynamicReports.Production.MaterialIssuestoJobworkReportUC(userMenuItemData);
                case 5725:
                    return new RalbeFen.LandevelDynamicReports.Production.MaterialReceiptsfromJobworkReportUC(userMenuItemData);
                case 5726:
                    return new RalbeFen.LandevelDynamicReports.Production.InvoiceAgainstJobworkReportUC(userMenuItemData);
                case 5727:
                    return new RalbeFen.FusilDynamicReports.Production.CloseJobworkOrderReportUC(userMenuItemData);
                case 5728:
                    return new RalbeFen.LandevelDynamicReports.Production.PendingMaterialIssuestoJobworkReportUC(userMenuItemData);
                case 5729:
                    return new MaterialReturnFromJobworkReportUC(userMenuItemData);
                case 5731:
                    return new JobworkPlanningInReport(userMenuItemData);
                case 5732:
                    return new PendingJobworkPlanningInReport(userMenuItemData);
                case 5733:
                    return new RMReceivedForJWInReport(userMenuItemData);
                case 5734:
                    return new MaterialIssuesToProductionForJWInReport(userMenuItemData);
                case 5735:
                    return new MaterialReceiptsFromProductionForJWInReport(userMenuItemData);
                case 5736:
                    return new PendingMRFromProductionForJWInReport(userMenuItemData);
                case 5737:
                    return new DeliveryNoteJWInReport(userMenuItemData);
                case 5738:
                    return new PendingDeliveryNoteJWInReport(userMenuItemData);
                case 5739:
                    return new InvoiceForJWInReport(userMenuItemData);
                case 5740:
                    return new PendingInvoiceForJWInReport(userMenuItemData);
                case 5741:
                    return new MaterialReturnToJobworkReportUC(userMenuItemData);
                case 5742:
                    return new CloseJobworkPlanningInReportUC(userMenuItemData);

                #region Factory Works
                case 5751:
                    return new ProductionFENTAZAOpeningStockReport(userMenuItemData);
                case 5752:
                    return new ProductionFENTAZAExcessReport(userMenuItemData);
                case 5753:
                    return new ProductionFENTAZAShortagesReport(userMenuItemData);
                case 5755:
                    return new ProductionFENTAZAStockTransfersReportUC(userMenuItemData);
                case 5757:
                    return new ProductionFENTAZAStockTransferToBranchReport(userMenuItemData);
                case 5758:
                    return new ProductionFENTAZAPendingStockTransferToBranchReportUC(userMenuItemData);
                case 5759:
                    return new ProductionFENTAZAStockReceivedFromBranchReport(userMenuItemData);
                // Production ids 5763 and 5765 reuse the general stock ledger and stock balances
                // reports. Changes to those classes also affect these entries.
                case 5763:
                    return new RalbeFen.Reports.StockLedgerReportNew(userMenuItemData);
                case 5764:
                    return new PacksWiseStockLedgerReport(userMenuItemData);
                case 5765:
                    return new RalbeFen.Reports.StockBalancesReport(userMenuItemData);
                case 5766:
                    return new PacksWiseStockBalancesReport(userMenuItemData);
                case 5772:
                    return new ProductionFENTAZAPurchaseVouchersReport(userMenuItemData);
                case 5776:
                    return new ProductionFENTAZAPurchaseReturnsReport(userMenuItemData);
                case 5780:
                    return new ProductionFENTAZAProductionPlanningAllocationReport(userMenuItemData);
                case 5781:
                    return new ProductionFENTAZAProductionReplanningReport(userMenuItemData);
                case 5782:
                    return new ProductionFENTAZAProductionPlanningReport(userMenuItemData);
                case 5783:
                    return new ProductionFENTAZAPendingProductionPlanningReport(userMenuItemData);
                case 5784:
                    return new ProductionFENTAZAStagesExecutionReport(userMenuItemData);
                case 5785:
                    return new ProductionFENTAZAMaterialIssuesToProductionReport(userMenuItemData);
                case 5786:
                    return new ProductionFentazaPendingMaterialIssuesReport(userMenuItemData);
                case 5787:
                    return new ProductionFENTAZAStagesExecutionReport(userMenuItemData);
                case 5788:
                    return new ProductionFENTAZAPendingMaterialReceiptsReport(userMenuItemData);
                case 5789:
                    return new ProductionFENTAZAPacksWisePendingMaterialReceiptsReport(userMenuItemData);
                case 5790:
                    return new ProductionFENTAZAMaterialReceiptsFromProductionReport(userMenuItemData);
                case 5791:
                    return new ProductionFENTAZAGeneralConsumablesConsumptionReport(userMenuItemData);
                case 5795:
                    return new ProductionFENTAZASalesOrderReport(userMenuItemData);
                case 5796:
                    return new ProductionFENTAZAPendingSalesOrderReportUC(userMenuItemData);
                case 5797:
                    return new ProductionFENTAZAUserWisePendingSalesOrderReport(userMenuItemData);
                case 5800:
                    return new ProductionFENTAZASalesInvoiceReport(userMenuItemData);
                case 5803:
                    return new ProductionFENTAZASalesOrderCancellationReport(userMenuItemData);
                case 5807:
                    return new ProductionFENTAZASalesReturnsReport(userMenuItemData);
                case 5810:
                    return new ProductionFENTAZAProductionPlanningReallocationReport(userMenuItemData);
                #endregion Factory Works
                case 5898:
                    return new RalbeFen.LandevelDynamicReports.ImportVehicleOpeningStockReportUC(userMenuItemData);
                case 5899:
                    return new RalbeFen.LandevelDynamicReports.ImportVehicleTransferInReportUC(userMenuItemData);
                case 5900:
                    return new RalbeFen.LandevelDynamicReports.ImportVehicleTransferReportUC(userMenuItemData);
                case 5902:
                    return new RalbeFen.LandevelDynamicReports.ImportVehicleGRNReportUC(userMenuItemData);
                case 5904:
                    return new RalbeFen.LandevelDynamicReports.ImportVehiclePurchasesReportUC(userMenuItemData);
                case 5906:
                    return new RalbeFen.LandevelDynamicReports.ImportVehicleSalesReportUC(userMenuItemData);
                case 5908:
                    return new RalbeFen.FusilDynamicReports.ImportCustomerReceiptsReportUC(userMenuItemData);
                case 5910:
                    return new RalbeFen.LandevelDynamicReports.ImportSparesInvoiceReportUC(userMenuItemData);
                case 5914:
                    return new ImportServiceReceiptsReportUC(userMenuItemData);
                case 5918:
                    return new RalbeFen.LandevelDynamicReports.ImportVehicleTransferAgingReportUC(userMenuItemData);
                #endregion Manufacturing
                #region CRM
                case 6002:
                    return new AutoCRMSalesEnquiryUC(userMenuItemData);
                case 6003:
                    return new OpenSalesEnquiriesUC(userMenuItemData);
                case 6004:
                    return new AutoCRMSalesEnquiriesReportUC(userMenuItemData);
                #endregion
                #region Tools
                case 9801:
                    return new ZendaVan.Settings.ChangePassword();
                case 9802:
                    return new ZendaVan.Settings.Backup(false);
                case 9803:
                    return new ZendaVan.Settings.ApplicationSettings();
                case 9804:
                    return new ZendaVan.Settings.UserShortcuts();
                case 9805:
                    return new ZendaVan.Settings.UserStartUpScreen();
                case 9807:
                    return new GarlaRex.Masters.AccountsCreationUC(userMenuItemData);
                case 9808:
                    return new RalbeFen.Masters.ProductCreationUC(userMenuItemData);
                case 9810:
                    return new VehiclesCreationUC(userMenuItemData);
                case 9840:
                    return new StudentsCreationUC(userMenuItemData);
                case 9852:
                    return new RalbeFen.Settings.SMPrintBarcodesUC(userMenuItemData);
                case 1189:
                    return new RalbeFen.Tools.AssignCurrencyExchangeRatesUC(userMenuItemData);
                case 9809: return new RalbeFen.Importing.ImportGroups();
                case 9811:
                    return new RalbeFen.Importing.ImportMasters();
                case 9812:
                    return new RalbeFen.Importing.ImportProducts();
                case 9813:
                    return new RalbeFen.Importing.ImportAccounts();
                case 9814: return new RalbeFen.Importing.ImportStudents();
                case 9820: return new RalbeFen.Importing.ImportTeachers();
                case 9823:
                    return new RalbeFen.Importing.CheckProducts();
                case 9825:
                    return new RalbeFen.Importing.ImportDiscStructures();
                case 9827:
                    return new ImportConversionProcessUC();
                case 9830:
                    return new UpdateProductRatesUC();
                case 9835:
                    return new UpdateProductTaxesUC();
                case 9837:
                    return new RalbeFen.Transactions.Finance.LoyalityOpeningBalance(userMenuItemData);
                case 9848:
                    return new ModifyProductofBarcodeUC(userMenuItemData);
                case 9850:
                    return new ZendaVan.Settings.PrintBarcodeUC(userMenuItemData);
                case 9851:
                    return new ZendaVan.Settings.PrintBarcodesSMUC(userMenuItemData);
                case 9855:
                    return new ZendaVan.Settings.GeneralSettingsUC();
                case 9900:
                    return new ZendaVan.Tools.CompanyInfo();
                case 9901:
                    return new UsersUC();
                case 9902:
                    return new RalbeFen.Tools.UserRoleMstUC();
                case 9903:
                    return new ZendaVan.Security.ClientRegistrationUC(userMenuItemData);
                case 9904:
                    return new UserAndUserRoleStatusReportUC(userMenuItemData);
                case 9905:
                    return new ZendaVan.Security.UserRights();
                case 9906:
                    return new EditTransactionsNewReportUC(userMenuItemData);
                case 9907:
                    return new DeleteTransactionsNewReportUC(userMenuItemData);
                case 9908:
                    return new SavedTransactionReportUC(userMenuItemData);
                case 9909:
                    return new VouchersDataUC(userMenuItemData);
                case 9911:
                    return new RalbeFen.Tools.AllMasterConfigurationNewUC();
                case 9912:
                    return new RalbeFen.Tools.AllTransactionConfigurationUC();
                case 9913:
                    return new RalbeFen.Tools.ReportConfiguration();
                case 9915:
                    return new RalbeFen.Tools.ConfigurationForCustomWindowsUC();
                case 9916:
                    // The procedure-creation control is built first and handed to the report
                    // generation screen, which hosts it.
                    ZendaVan.BriroRen.CreateProcedureUC createProcedureUC = new ZendaVan.BriroRen.CreateProcedureUC();
                    return new GarlaRex.UserReports.NewReportGenerationUC(createProcedureUC);
                case 9917:
                    return new ZendaVan.Tools.EmailConfiguration();
                case 9919:
                    return new RalbeFen.Tools.BarcodeConfiguration(userMenuItemData);
                case 9921:
                    return new ZendaVan.Tools.OptionsUserControl();
                case 9925:
                    return new RalbeFen.Tools.AdvancedVoucherSeriesConfigurationUC();
                case 9927:
                    return new RalbeFen.Tools.Preferences();
                #region TemplateCreation
                case 9930: return new CreateCompanyTemplateUC();
                #endregion
                #region CancelReport
                case 9941:
                    return new RalbeFen.LandevelDynamicReports.CancelTransactionsReportUC(userMenuItemData);
                #endregion
                #region Clear Log Data
                case 9942:
                    return new ClearLogDataUC();
                #endregion
                #region Authorization
                case 9943:
                    return new AuthorizationConfiguarationUC(userMenuItemData);
                case 9944:
                    return new RalbeFen.Tools.AuthorizationPendingsUC(userMenuItemData);
                case 9945:
                    return new AuthorizationPendingsReportUC(userMenuItemData);
                #endregion
                case 9946:
                    return new UserDefinedReportUC(userMenuItemData);
                case 9947:
                    // Ids 9945, 9947 and 9949 all open the same authorization pendings report.
                    return new AuthorizationPendingsReportUC(userMenuItemData);
                #region FinanceYearEnd
                case 9948:
                    return new FinancialYearEndUC(userMenuItemData);
                #endregion
                case 9949:
                    return new AuthorizationPendingsReportUC(userMenuItemData);
                #region Restoring Cancelled Transaction
                case 9950:
                    return new RalbeFen.LandevelDynamicReports.RestoreTransactionReportUC(userMenuItemData);
                #endregion
                #region Multi Voucher Printing
                case 9951: return new MultiVoucherPrintingUC();
                #endregion Multi Voucher Printing
                case 9952:
                    return new RalbeFen.Tools.EditedVoucherDataUC(userMenuItemData);

                #region Voucher Re-Numbering
                case 9954: return new VoucherRenumberingUC(userMenuItemData);
                case 9955: return new RalbeFen.Tools.FinancialRepostingUC(userMenuItemData);
                // Unlike every other case, this one breaks out of the switch instead of returning.
                // Control then reaches the final return and the caller gets an empty UserControl.
                case 9957:
                    RunBackupSchedulerApp();
                    break;
                #endregion

                #region AdminTools
                case 9960: return new Synchronisation();
                case 9962: return new DayEndSyncUC(userMenuItemData);
                #endregion

                #region Loyality
                case 9963: return new BonusPoints(userMenuItemData);
                #endregion

                case 9938: return new RalbeFen.Tools.MenuConfigurationUC();

                case 9956: return new RalbeFen.Tools.DashBoardConfigurationUC();

                case 9953: return new YearEndVoucherSeriesConfigurationUC();

                case 9958: return new ZendaVan.Tools.SetBranchStatusUC();

                #region Barcode Modifying
                case 9965:
                    return new RalbeFen.Tools.BarcodeModificationUC(userMenuItemData);
                case 9966:
                    return new SMBarcodeModificationUC(userMenuItemData);
                case 9967:
                    return new RetailBarcodeModificationUC();
                #endregion

                case 9968:
                    return new ModifyVoucherUserUC(userMenuItemData);
                case 9969:
                    return new AdvancedVoucherRenumberingUC();
                case 9970:
                    return new SMSURIUC();
                #region Adhoc Data Updation
                case 9971:
                    return new AdhocProductWiseSalesUC(userMenuItemData);
                case 9972:
                    return new AdhocSalesUC(userMenuItemData);
                case 9973:
                    return new ReverseDeletionOfLinkedTransactionsInRoomServicesUC(userMenuItemData);
                case 9974:
                    return new AdhocRoomServicesUC(userMenuItemData);
                case 9975:
                    return new AdhocRestaurantUC(userMenuItemData);
                case 9976:
                    return new AdhocRestaurantCashBillsUC(userMenuItemData);
                case 9977:
                    return new AdhocSalesWithTaxesUC(userMenuItemData);
                #endregion
                case 9978:
                    return new ZendaVan.Security.IndexRebuildUC();
                case 9979:
                    return new HotelRoomAdvanceAmountUpdationUC(userMenuItemData);
                case 9918:
                    return new SMSConfiguration(userMenuItemData);
                case 9980:
                    return new ZendaVan.Others.AboutUsUC();
                #endregion Tools
                case 3000102:
                    return new ECMEnquiryReport(userMenuItemData);
                case 3000104:
                    return new ECMEnquiryFollowUpReport(userMenuItemData);
                case 3000106:
                    return new ECMAdmissionReportUC(userMenuItemData);
                case 3000108:
                    return new ECMDocumentStatusReport(userMenuItemData);
                case 3000110:
                    return new ECMFeeCollectionReport(userMenuItemData);
                case 3000112:
                    return new ECMFeeBalancesReport(userMenuItemData);
                case 3000114:
                    return new ECMStudentMasterReport(userMenuItemData);
                #region TMS
                case 1883:
                    return new Workers();
                case 1885:
                    return new ItemsUC();
                case 1887:
                    return new JobWorks();
                case 2863:
                    return new BookingsUC(userMenuItemData);
                case 2865:
                    return new JobWorkAllocationsUC(userMenuItemData);
                case 2866:
                    return new TmsDeliveriesUC(userMenuItemData);
                case 2868:
                    return new ExpensesUC(userMenuItemData);
                case 3863:
                    return new RalbeFen.LandevelDynamicReports.TMSBookingsReportUC(userMenuItemData);
                case 3864:
                    return new TMSPendingBookingsReportUC(userMenuItemData);
                case 3865:
                    return new TMSJobWorkAllocationReportUC(userMenuItemData);
                case 3866:
                    return new TMSDeliveryReportUC(userMenuItemData);
                case 3868:
                    return new TMSExpensesReportUC(userMenuItemData);
                case 3869:
                    return new TMSCollectionReportUC(userMenuItemData);
                #endregion TMS
                #region LuggageManagement
                case 9211:
                    return new LuggageBookingUC(userMenuItemData);
                // Ids 9211 and 9213 open the same booking screen. The menu data tells them apart.
                case 9213:
                    return new LuggageBookingUC(userMenuItemData);
                case 9221:
                    return new LuggageBookingsReport(userMenuItemData);
                case 9223:
                    return new LuggageDeliveriesReport(userMenuItemData);
                case 9224:
                    return new PendingLuggageReport(userMenuItemData);
                case 9226:
                    return new LuggageDailyCollectionReport(userMenuItemData);
                case 9228:
                    return new LuggageUnsettlementReport(userMenuItemData);
                case 9229:
                    return new LuggageSettlementReport(userMenuItemData);
                case 9231:
                    return new UserShiftWiseLuggageBookingAndDeliveryReport(userMenuItemData);
                #endregion
                #region Cloak Room and Locker
                case 9271:
                    return new RalbeFen.CloakRoomAndLocker.CloakRoomAndLockerUC(userMenuItemData);
                // Ids 9271 and 9273 share the cloak room screen.
                case 9273:
                    return new RalbeFen.CloakRoomAndLocker.CloakRoomAndLockerUC(userMenuItemData);
                case 9278:
                    return new RalbeFen.CloakRoomAndLocker.Reports.CloakRoomAndLockerBookingsReport(userMenuItemData);
                case 9279:
                    return new RalbeFen.CloakRoomAndLocker.Reports.CloakRoomAndLockerDeliveriesReportUC(userMenuItemData);
                case 9280:
                    return new RalbeFen.CloakRoomAndLocker.Reports.CloakRoomAndLockerRemainingLaggageReportUC(userMenuItemData);
                case 9281:
                    return new RalbeFen.CloakRoomAndLocker.Reports.CloakRoomAndLockerDailyCollectionReportUC(userMenuItemData);
                case 9282:
                    return new RalbeFen.CloakRoomAndLocker.Reports.CloakRoomAndLockerUnSettlementReportUC(userMenuItemData);
                case 9283:
                    return new RalbeFen.CloakRoomAndLocker.Reports.CloakRoomAndLockerSettlementReportUC(userMenuItemData);
                case 9284:
                    return new RalbeFen.CloakRoomAndLocker.Reports.UserShiftWiseCloakRoomAndLockerBookingAndDeliveryReportUC(userMenuItemData);
                #endregion
                #region Hall
                case 9241:
                    return new HallInAndOutUC(userMenuItemData);
                // Ids 9241, 9243 and 9245 share the hall screen.
                case 9243:
                    return new HallInAndOutUC(userMenuItemData);
                case 9245:
                    return new HallInAndOutUC(userMenuItemData);
                case 9248:
                    return new HallConfigurationUC(userMenuItemData);
                case 9251:
                    return new HallInReportUC(userMenuItemData);
                case 9253:
                    return new HallOutReportUC(userMenuItemData);
                case 9255:
                    return new RemainingPersonsReportUC(userMenuItemData);
                case 9257:
                    return new HallDailyCollectionReportUC(userMenuItemData);
                case 9259:
                    return new HallUnSettlementReportUC(userMenuItemData);
                case 9261:
                    return new HallSettlementReportUC(userMenuItemData);
                case 9263:
                    return new UserShiftWiseHallInAndOutReportUC(userMenuItemData);
                #endregion
                #region Jewellery
                case 9301:
                    return new JewelleryOpeningStockUC(userMenuItemData);
                case 9302:
                    return new JewelleryShortagesUC(userMenuItemData);
                case 9303:
                    return new JewelleryPurchaseVoucherUC(userMenuItemData);
                case 9304:
                    return new JewelleryStockTransfersUC(userMenuItemData);
                case 9305:
                    return new JewellerySalesOrdersUC(userMenuItemData);
                case 9307:
                    return new JewellerySalesInvoicesUC(userMenuItemData);
                case 9310:
                    return new JewellerySalesReturnsUC(userMenuItemData);
                case 9313:
                    return new JewelleryPurchaseReturnsUC(userMenuItemData);
                case 9314:
                    return new JewelleryOldGoldCreditVoucherUC(userMenuItemData);
                case 9321:
                    return new JewelleryOpeningStockReportUC(userMenuItemData);
                case 9322:
                    return new JewelleryShortagesReportUC(userMenuItemData);
                case 9323:
                    return new JewelleryPurchaseVoucherReportUC(userMenuItemData);
                case 9324:
                    return new JewelleryStockTransferReportUC(userMenuItemData);
                case 9325:
                    return new JewellerySalesOrdersReportUC(userMenuItemData);
                case 9327:
                    return new JewelleryPendingSalesOrdersReportUC(userMenuItemData);
                case 9329:
                    return new JewellerySalesInvoiceReportUC(userMenuItemData);
                case 9331:
                    return new JewellerySalesReturnReportUC(userMenuItemData);
                case 9332:
                    return new JewelleryPurchaseReturnsReportUC(userMenuItemData);
                case 9335:
                    return new JewelleryStockBalancesAllReportUC(userMenuItemData);
                case 9333:
                    return new RalbeFen.Reports.StockLedgerReports.StockLedgerJewelleryUC(userMenuItemData);
                case 9339:
                    return new RackWiseInventoryReportUC(userMenuItemData);
                case 9345:
                    return new JewelleryOldGoldCreditVoucherReportUC(userMenuItemData);
                case 9346:
                    return new JewelleryOldGoldCreditVoucherPendingReportUC(userMenuItemData);
                #endregion
                case 13051:
                    return new RalbeFen.Reports.FI_TrialBalanceReportUC(userMenuItemData);
                case 13061:
                    return new RalbeFen.Reports.FI_ProfitAndLossReportUC(userMenuItemData);
                case 13065:
                    return new RalbeFen.Reports.FI_TradingAndProfitAndLossReportUC(userMenuItemData);
                case 13071:
                    return new RalbeFen.Reports.FI_BalanceSheetSummaryReportUC(userMenuItemData);

                // Unmapped ids, including zero and negative ones, get a blank control, not an
                // exception or null.
                default:
                    return new System.Windows.Controls.UserControl();
            }
            // Only the 9957 case reaches this line, since every other path returns inside the
            // switch.
            return new System.Windows.Controls.UserControl();
        }

        /// <summary>
        /// Starts the external backup scheduler and returns immediately, without waiting for it or
        /// reading its result. It does nothing when the session connection is to a cloud server or
        /// the executable is not present. No message is shown in either case.
        /// </summary>
        private void RunBackupSchedulerApp()
        {
            if (!TalleTor.Constants.LoginUserSession.ConnStr1IsCloud)
            {
                // BaseDirectory normally ends with a directory separator, which lets the file name
                // be appended directly.
                string exepath = AppDomain.CurrentDomain.BaseDirectory + "ZalmeVik.exe";
                // A missing executable is skipped silently, so the menu entry simply does nothing.
                if (System.IO.File.Exists(exepath))
                {
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory);
                    // This sets FileName to the full executable path. The directory passed to the
                    // constructor is only an initial FileName, and this line replaces it.
                    startInfo.FileName = exepath;
                    // The connection string is wrapped in double quotes so that its spaces and
                    // semicolons stay one argument after "--main".
                    startInfo.Arguments = "--main \"" + TalleTor.Constants.LoginUserSession._connectionString + "\"";
                    // Every pick of this entry starts a new process. Nothing checks whether a
                    // scheduler is already running.
                    System.Diagnostics.Process.Start(startInfo);
                }
            }
        }
    }
}
