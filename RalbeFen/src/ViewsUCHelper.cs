/*
 * Turns a picked menu entry into the WPF screen to show for it. GetUCData first settles on one
 * lookup id from the entry's three id fields, then runs a single switch that builds a fresh
 * control for that id. Most screens are handed the entry itself so they can read their own menu
 * context. A few branches read the logged-in session: the e-invoice cases search the session's
 * menu list, and the backup case calls RunBackupSchedulerApp, which reads the session's cloud flag
 * and connection string before starting an outside process.
 */
using TalleTor;
using AlneVel;
using AlneVel.Luggage;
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
using ZensaTro.Transactions;
using System;
using System.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Holds no fields, so nothing carries over from one GetUCData call to the next. The only
    /// shared state it touches is the static LoginUserSession, which it reads but never writes. Any
    /// instance, new or kept, gives the same result for the same entry and the same session
    /// contents, so callers can create one per lookup or hold one for the whole run.
    /// </summary>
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
                // The base id replaces the entry's own id only in the local variable used by the
                // switch below; userMenuItemData itself is not changed, so the caller's object
                // keeps its MenuItemId. For example, MenuItemId 3439 with BaseMenuItemId 0 stays
                // 3439, and BaseMenuItemId -1 also leaves 3439 in place, because only values above
                // zero are taken.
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
                    return new RalbeFen.Masters.CustomerAccounts(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Accounts));
                // Ids 1002 and 1003 both build CustomerAccounts, but 1002 passes the Accounts
                // value of MstTypeId converted to int, while 1003 uses the parameterless
                // constructor. The two entries therefore open the same class set up in two
                // different ways, and a change to one constructor call leaves the other id as it
                // is.
                case 1003:
                    return new RalbeFen.Masters.CustomerAccounts();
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
                case 1107:
                    return new RalbeFen.Masters.TaxClasses();
                case 1108:
                    return new RalbeFen.Masters.TaxRates();
                case 1181:
                    return new RalbeFen.Masters.Agents();
                case 1110:
                    return new RalbeFen.Masters.Divisions();
                case 1943:
                    return new RalbeFen.Masters.EnquiryLevels();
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
                case 1125:
                    return new RalbeFen.Masters.ProductTypes();
                case 1126:
                    return new RalbeFen.Masters.ProductSubTypes();
                case 1127:
                    return new RalbeFen.Masters.ProductStyles();
                case 1130:
                    return new RalbeFen.Masters.ProductVariants();
                case 1133:
                    return new RalbeFen.Masters.ProductColors();
                case 1141:
                    return new RalbeFen.Masters.RackMaster();
                // 1194 is the first master in this block to receive the menu entry. Every master
                // above it, from 1003 to 1181, is built with an empty constructor, and 1002 gets
                // only an int. Screens built without the entry cannot see which menu item opened
                // them, so two ids that share such a class open identical screens.
                case 1194:
                    return new SetPricesReportNewUC(userMenuItemData);
                case 1196:
                    return new DiscStructureMstUC();
                case 1198:
                    return new RalbeFen.Masters.PayModes();
                case 1199:
                    return new GiftVouchersMstUC();
                case 1892:
                    return new MstFinanceType();
                case 1171:
                    return new RalbeFen.Masters.DocumentsStructure();
                #region Importing
                // The region markers only fold lines in the editor. A case inside the Importing
                // region is matched exactly like one outside it, so moving a case from one region
                // to another, or removing a region, changes nothing at run time.
                case 1568:
                    return new ImportProductEANOrPLUGenerationMstUC();
                case 1569:
                    return new ImportItemRatesUC();
                #endregion
                case 1570:
                    return new SchemesAndOffersUC();
                case 1613:
                    return new AreaUC();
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
                case 1631:
                    return new SubjectsUC();
                case 1634:
                    return new ExamsBaseMst();
                case 1646:
                    return new TeachersMaster();
                case 1650:
                    return new CasteBaseMst();
                case 1633:
                    return new ExamTypesBaseMst();
                case 1653:
                    return new Student();
                case 1648:
                    return new DocumentType();
                case 1649:
                    return new AdmissionType();
                #region Education Management
                // The education-management masters use seven-digit ids such as 1000102. The int
                // switch holds these like any other value, so the number of digits has no effect
                // on matching. All four masters here are built with no arguments and get no menu
                // context.
                case 1000102:
                    return new ECMAcademicYear();
                case 1000110:
                    return new ECMAdmissionTypeUC();
                case 1000118:
                    return new ECMMediumOfInstructions();
                case 1000120:
                    return new ECMJoiningYears();
                #endregion
                #region Manufacturing
                // Stages is written with its full RalbeFen.Masters path, as several masters above
                // are. A qualified name tells the compiler which namespace to take the class from,
                // instead of searching the using directives at the top. Keep the prefix when
                // copying such a case.
                case 1692:
                    return new RalbeFen.Masters.Stages();
                #endregion
                #region Payroll
                // Every payroll master in this region, from 1702 to 1742, is built without
                // arguments. The payroll ids are open entries, so an entry whose BaseMenuItemId
                // names one of them opens that master with no trace of the entry that was picked.
                case 1702:
                    return new PayLocationTypes();
                case 1706:
                    return new PayPeriodsUC();
                case 1707:
                    return new PayrollYearsUC();
                case 1712:
                    return new AttendanceTypesUC();
                case 1713:
                    return new ShiftsUC();
                case 1716:
                    return new LeaveTypesUC();
                case 1721:
                    return new PayComponentTypesUC();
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
                case 1742:
                    return new VisaTypes();
                #endregion Payroll
                #region Hotel
                // HotelRoomsMst at 1765 is the only hotel master here that is built with the menu
                // entry. Sections, tables, waiters, captains and floors all use parameterless
                // constructors.
                case 1754:
                    return new HotelSections();
                case 1755:
                    return new Tables();
                case 1756:
                    return new Waiters();
                case 1757:
                    return new Captains();
                case 1765:
                    return new HotelRoomsMst(userMenuItemData);
                case 1767:
                    return new FloorMst();
                #endregion Hotel
                #region Healthcare
                // 1805 and 1828 take their classes from RalbeFen.Masters, while 1825, 1830, 1843
                // and 1845 take theirs from RalbeFen.HospitalManagement, and 1821 and 1838 are
                // unqualified. All eight healthcare masters are built without the menu entry.
                case 1805:
                    return new RalbeFen.Masters.PatientsMstUC();
                case 1821:
                    return new HSPChargesMst();
                case 1825:
                    return new RalbeFen.HospitalManagement.HSPDepartmentsMst();
                case 1828:
                    return new RalbeFen.Masters.SpecializationsMst();
                case 1830:
                    return new RalbeFen.HospitalManagement.HSPDesignationsMst();
                case 1838:
                    return new HSPDocumentTypesMst();
                case 1843:
                    return new RalbeFen.HospitalManagement.HSPBedsMst();
                case 1845:
                    return new RalbeFen.HospitalManagement.HSPWardsMst();
                #endregion Hospital
                #region Automobile
                // The three automobile masters, 1940 to 1942, take no arguments. The automobile
                // transaction and report screens further down do receive the entry.
                case 1940:
                    return new VehicleModelsMst();
                case 1941:
                    return new VehicleTypes();
                case 1942:
                    return new VehicleMst();
                #endregion Automobile
                #region Transactions
                #region Inventory
                // Here is a worked case. An entry with MenuItemId 7001 and BaseMenuItemId 2086
                // resolves to 2086 and lands on PurchaseOrdersUC below. That screen is constructed
                // with the entry whose MenuItemId is still 7001, so it can tell the call apart
                // from a direct pick of 2086.
                case 2041:
                    return new RalbeFen.Transactions.OpeningStockAdvanceUC(userMenuItemData);
                case 2048:
                    return new RalbeFen.Transactions.StockConversionUC(userMenuItemData);
                case 2075:
                    return new RalbeFen.Transactions.PurchasePlanningUC(userMenuItemData);
                case 2077:
                    return new RalbeFen.Transactions.PurchaseRequisitionsUC(userMenuItemData);
                case 2081:
                    return new RalbeFen.Transactions.PurchaseOrdersHelperUC(userMenuItemData);
                case 2086:
                    return new RalbeFen.Transactions.PurchaseOrdersUC(userMenuItemData);
                case 2087:
                    return new RalbeFen.Transactions.PurchaseOrdersAdvanceUC(userMenuItemData);
                case 2088:
                    return new RalbeFen.Transactions.MaterialReceiptsUC(userMenuItemData);
                case 2090:
                    return new RalbeFen.Transactions.PurchaseVouchersUC(userMenuItemData);
                case 2094:
                    return new RalbeFen.Transactions.MaterialReturnsUC(userMenuItemData);
                case 2096:
                    return new RalbeFen.Transactions.PurchaseReturnsUC(userMenuItemData);

                // Ids 2123 to 2150 are the sales-side screens. 2130 here is also the id that the
                // e-invoice cases below search for in the session menu list. Those cases build
                // SalesInvoicesUC directly rather than going through this case, so changing the
                // class at 2130 does not change what 2184 and 2185 embed.
                case 2123:
                    return new RalbeFen.Transactions.ProformaSales(userMenuItemData);
                case 2126:
                    return new RalbeFen.Transactions.SalesOrdersUC(userMenuItemData);
                case 2128:
                    return new RalbeFen.Transactions.DeliveriesUC(userMenuItemData);
                case 2130:
                    return new RalbeFen.Transactions.SalesInvoicesUC(userMenuItemData);
                // AccountingPosUC at 2131 and AccountingPOSAdvancedUC at 2568 are separate
                // classes, and the returns screen at 2137 is a third one. Each id keeps its own
                // screen.
                case 2131:
                    return new AccountingPosUC(userMenuItemData);
                case 2134:
                    return new DeliveryReturnsUC(userMenuItemData);
                case 2136:
                    return new RalbeFen.Transactions.SalesReturnsUC(userMenuItemData);
                case 2137:
                    return new RalbeFen.Transactions.AccountingPOSReturnsUC(userMenuItemData);
                case 2145:
                    return new RetailPOSUC(userMenuItemData);
                case 2150:
                    return new RalbeFen.Transactions.PartyWiseInvoiceUC(userMenuItemData);

                #region e-Invoice
                case 2181:
                    // The design is built from userMenuItemData.MenuItemId, the id as picked, not
                    // the resolved menuItemId. A base or user-report override therefore changes
                    // which screen opens but not which design it loads.
                    return new EInvoiceCancellationUC(userMenuItemData, new EInvoiceCancelDesign().ReportDesign(userMenuItemData.MenuItemId));
                // 2182 and 2183 follow the same pattern as 2181: the screen gets the entry plus a
                // design built from the picked MenuItemId. Each case creates its own new design
                // object on every call, so no design instance is shared between two open screens.
                case 2182:
                    return new EWBGenerationUC(userMenuItemData, new EWBGenerationDesign().ReportDesign(userMenuItemData.MenuItemId));
                case 2183:
                    return new EWBCancellationUC(userMenuItemData, new EWBCancelDesign().ReportDesign(userMenuItemData.MenuItemId));
                // The search compares MenuItemId only, so a session entry whose own MenuItemId is
                // 2130 counts even if it also carries a BaseMenuItemId. Where works on the session
                // list as it is at call time, so it needs that list to be loaded. If the list
                // itself were null, Where would throw ArgumentNullException rather than reach the
                // fallback.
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
                        // The first match, t[0], supplies only the embedded sales invoice screen.
                        // The outer screen and its design are still built from the picked entry
                        // and its MenuItemId, so two different entries can appear inside one
                        // screen.
                        return new EWaybillGenerationWithoutIRNUC(userMenuItemData, new EInvoiceWithoutIRNGenerationDesign().ReportDesign(userMenuItemData.MenuItemId), new RalbeFen.Transactions.SalesInvoicesUC(t[0]));
                    }
                    // This is the fallback with default menu data when no 2130 entry is in the
                    // session list.
                    return new EWaybillGenerationWithoutIRNUC(userMenuItemData, new EInvoiceWithoutIRNGenerationDesign().ReportDesign(userMenuItemData.MenuItemId), new RalbeFen.Transactions.SalesInvoicesUC(new TalleTor.Constants.LandevelMenuItemData()));
                #endregion

                #region Branch Transactions stock
                case 2203:
                    return new RalbeFen.Transactions.StockTransferToBranchUC(userMenuItemData);
                #endregion Branch Transactions stock
                #endregion
                #endregion Transactions
                #region Production
                #region Production Inventory
                // 2298 opens a PFWR branch transfer class that is distinct from
                // StockTransferToBranchUC at 2203. The regions closed just above do not end the
                // switch, so these Production cases belong to the same switch as everything before
                // them. Every PFWR screen here receives the entry.
                case 2298:
                    return new StockTransferToBranchPFWRUC(userMenuItemData);
                //Purchase
                case 2305:
                    return new MaterialReceiptsPFWRUC(userMenuItemData);
                case 2307:
                    return new PurchaseVoucherPFWRUC(userMenuItemData);
                //Sales
                case 2321:
                    return new StagesExecutionPFWRUC(userMenuItemData);
                case 2335:
                    return new SalesInvoicePFWRUC(userMenuItemData);
                case 2343:
                    return new SalesReturnsPFWRUC(userMenuItemData);
                #endregion Production Inventory
                #region  Data Entry
                // The four data-entry screens from 2360 to 2371 all come from RalbeFen.Production
                // and take the entry. The enquiry at 2360 and the quotation at 2361 each have
                // their own cancellation class, at 2370 and 2371.
                case 2360:
                    return new RalbeFen.Production.ProductionPurchaseEnquiryUC(userMenuItemData);
                case 2361:
                    return new RalbeFen.Production.ProductionPurchaseQuotationUC(userMenuItemData);
                case 2370:
                    return new RalbeFen.Production.ProductionPurchaseEnquiryCancellationsUC(userMenuItemData);
                case 2371:
                    return new RalbeFen.Production.ProductionCancelQuotationsUC(userMenuItemData);
                #region Sales
                // ProductionSalesInvoicesUC at 2389 is separate from SalesInvoicesUC at 2130 and
                // from SalesInvoicePFWRUC at 2335, so the three sales invoice ids open three
                // different screens. A change made to one of them does not reach the other two.
                case 2401:
                    return new RalbeFen.Production.ProductionOrderUC(userMenuItemData);
                case 2405:
                    return new RalbeFen.Production.MaterialReceiptsAgainstProductionOrderUC(userMenuItemData);
                case 2389:
                    return new RalbeFen.Production.ProductionSalesInvoicesUC(userMenuItemData);
                #endregion

                #endregion
                #endregion Production
                #region DataImporting
                // 2506 and 2502 sit in the DataImporting region but open a retail purchase voucher
                // screen and a retail sales invoice screen. Their single-line form, with the
                // return after the colon, behaves the same as the two-line cases.
                case 2477:
                    return new RalbeFen.AutoModule.ImportCustomerUC(userMenuItemData);
                case 2487:
                    return new RalbeFen.AutoModule.ImportVehicleSalesUC(userMenuItemData);
                case 2506: return new RalbeFen.Transactions.RetailPurchaseVouchersUC(userMenuItemData);
                case 2502: return new RetailSalesInvoices(userMenuItemData);
                #endregion DataImporting
                #region Education Management Transactions
                // Each education transaction screen from 2607 to 2668 receives the entry, unlike
                // the education masters near the top, which are built with no arguments.
                case 2607:
                    return new AssignTimeTableToTeacherNewUC(userMenuItemData);
                case 2621:
                    return new StudentRegistrationFormNewUC(userMenuItemData);
                case 2624:
                    return new ExamFeeCollectionUC(userMenuItemData);
                case 2626:
                    // RalbeFen.EducationManagement.Transactions has no using directive at the top,
                    // so this class is written with its namespace path. Dropping the prefix would
                    // make the compiler look for the name only in the imported namespaces.
                    return new RalbeFen.EducationManagement.Transactions.FeeCollectionBySubjectWiseUC(userMenuItemData);
                case 2638:
                    return new NoticeBoardPrintingUC(userMenuItemData);
                case 2668:
                    return new GradesEntrySubjectWiseUC(userMenuItemData);
                #endregion
                #region Payroll Transactions
                // 2726 and 2727 build two different pay slip classes, GeneratePaySlipUC and
                // GeneratePaySlipNewUC. Each entry keeps its own screen, and both receive the menu
                // entry.
                case 2726:
                    return new GeneratePaySlipUC(userMenuItemData);
                case 2727:
                    return new GeneratePaySlipNewUC(userMenuItemData);
                #endregion
                #region Restaurant and Hotel Transactions
                case 2753:
                    return new TableStatus(userMenuItemData);
                case 2762:
                    return new KOTBills(userMenuItemData);
                case 2763:
                    return new KOTBillCollections(userMenuItemData);
                case 2765:
                    return new KOTTakeAway(userMenuItemData);
                case 2774:
                    return new RoomCheckOutUC(userMenuItemData);
                // 2780 and 2781 both build RoomShiftUC with the entry. The screen can tell the two
                // picks apart only through the entry's fields, such as its MenuItemId.
                case 2780:
                    return new RoomShiftUC(userMenuItemData);
                case 2781:
                    return new RoomShiftUC(userMenuItemData);
                case 2787:
                    return new RoomGroupCheckInUC(userMenuItemData);
                case 2798:
                    return new ConferenceHallCheckOutUC(userMenuItemData);
                #endregion
                #region Hospital Transactions
                // Each hospital transaction screen from 2810 to 2855 is handed the entry, unlike
                // the hospital masters above, which get none.
                case 2810:
                    return new HSPPatientsSearchUC(userMenuItemData);
                case 2819:
                    return new HSPMedicinesOpeningStockUC(userMenuItemData);
                case 2820:
                    return new HSPMedicinesPurchaseVouchersUC(userMenuItemData);
                case 2821:
                    return new MedicinesPurchaseReturnsUC(userMenuItemData);
                case 2826:
                    return new HSPNewMedicineSalesUC(userMenuItemData);
                case 2828:
                    return new HSPMedicinesNewReturnsUC(userMenuItemData);
                case 2855:
                    return new HSPFinalBillUC(userMenuItemData);
                #endregion
                #region Automobile Transactions
                // JobCardInvoiceUC is named with the RalbeFen.AutoModule prefix, the same
                // namespace the import screens at 2477 and 2487 use. VehicleSalesInvoicesUC is
                // unqualified.
                case 2935:
                    return new VehicleSalesInvoicesUC(userMenuItemData);
                case 2961:
                    return new RalbeFen.AutoModule.JobCardInvoiceUC(userMenuItemData);
                #endregion
                #region Outlet Transactions
                case 2561:
                    return new SMOpeningStockUC(userMenuItemData);
                case 2564:
                    return new SMGoodsReceiptsUC(userMenuItemData);
                case 2565:
                    return new SMPurchaseVouchersUC(userMenuItemData);
                case 2568:
                    return new AccountingPOSAdvancedUC(userMenuItemData);
                case 2571:
                    return new SMPurchaseReturnsUC(userMenuItemData);
                // 1190 sits among the outlet transactions only by placement. Id 1189 in the Tools
                // region builds a different class, AssignCurrencyExchangeRatesUC, so the two
                // neighbouring ids open separate screens.
                case 1190:
                    return new AssignExchangeRatesReportUC(userMenuItemData);
                #endregion
                #region Finance Reports
                // The report screens start at 3002, and each one receives the entry.
                // ExcelConfigurationForStatementsUC at 3077 is the one screen in the finance group
                // built without it.
                case 3002:
                    return new RalbeFen.FusilDynamicReports.PartyReceiptsReportUC(userMenuItemData);
                case 3016:
                    return new RalbeFen.LandevelDynamicReports.JournalEntriesReportUC(userMenuItemData);
                case 3018:
                    return new RalbeFen.LandevelDynamicReports.ContraEntriesReportUC(userMenuItemData);
                case 3024:
                    return new RalbeFen.LandevelDynamicReports.CreditNotesReportUC(userMenuItemData);
                case 3028:
                    return new RalbeFen.LandevelDynamicReports.OpeningBalancesReportUC(userMenuItemData);
                case 3031:
                    return new BRSPendingsReportUC(userMenuItemData);
                case 3044:
                    return new ChequeDepositSlipReport(userMenuItemData);
                case 3046:
                    return new CashDepositSlipReport(userMenuItemData);
                case 3051:
                    return new TrialBalanceReportUC(userMenuItemData);
                case 3053:
                    return new TrialBalanceReportForDateRangeUC(userMenuItemData);
                case 3062:
                    return new ProfitAndLossBranchWiseReportUC(userMenuItemData);
                case 3065:
                    return new TradingAndProfitAndLossAccountReportUC(userMenuItemData);
                case 3071:
                    return new BalanceSheetSummaryReportNewUC(userMenuItemData);
                case 3072:
                    return new BranchWiseBalanceSheetReportUC(userMenuItemData);
                case 3077:
                    return new ExcelConfigurationForStatementsUC();
                case 3081:
                    return new RalbeFen.Reports.LedgerReportNewUC(userMenuItemData);
                case 3084:
                    return new RalbeFen.Reports.LedgerWithInstrumentDetailsUC(userMenuItemData);
                case 3094:
                    return new LedgerWithAllAccountsReportUC(userMenuItemData);
                case 3096:
                    return new RalbeFen.Reports.LedgerWithProductDetailsReportNewUC(userMenuItemData);
                case 3101:
                    return new RalbeFen.Reports.BalanceAllReportNewUC(userMenuItemData);
                case 3105:
                    return new RalbeFen.Reports.CustomerBalancesReportNewUC(userMenuItemData);
                case 3110:
                    return new RalbeFen.Reports.SupplierBillWiseAgingReportNewUC(userMenuItemData);
                case 3111:
                    return new RalbeFen.Reports.ReceivableBalancesReportNewUC(userMenuItemData);
                case 3118:
                    return new RalbeFen.Reports.PointOfSalesCustomerBalancesReportUC(userMenuItemData);
                case 3121:
                    return new RalbeFen.Reports.PayableBalancesReportNewUC(userMenuItemData);
                case 3153:
                    return new DayWiseBankBookReportUC(userMenuItemData);
                // 3153 and 3163 open day-wise book reports, while 3161 opens
                // RalbeFen.Reports.DayBookReportUC. These are three separate classes, each reached
                // by a single id.
                case 3161:
                    return new RalbeFen.Reports.DayBookReportUC(userMenuItemData);
                case 3163:
                    return new DayWiseDayBookReportUC(userMenuItemData);
                case 3171:
                    return new RalbeFen.Reports.VATReport(userMenuItemData);
                case 3173:
                    return new RalbeFen.Reports.VATDetaildReportUC(userMenuItemData);
                case 3178:
                    return new CSTReportUC(userMenuItemData);
                case 3198:
                    return new RalbeFen.LandevelDynamicReports.GiftVouchersIssueReportUC(userMenuItemData);
                #endregion
                #region Stock Reports
                case 3213:
                    return new RalbeFen.Reports.StockLedgerSummaryReportUC(userMenuItemData);
                case 3215:
                    return new StockLedgerWithAttributesReport(userMenuItemData);
                // StockBalancesReport is also built by 5765 in the Factory Works region, so ids
                // 3216 and 5765 open the same class. They differ only in the entry handed to it.
                case 3216:
                    return new RalbeFen.Reports.StockBalancesReport(userMenuItemData);
                case 3220:
                    return new RalbeFen.LandevelDynamicReports.BranchWiseStockBalanceWithBarcodesReport(userMenuItemData);
                case 3222:
                    return new RalbeFen.Reports.StockInOutReportUC(userMenuItemData);
                case 3223:
                    return new DayWiseStockMovementReportNewUC(userMenuItemData);
                case 3224:
                    return new StockLedgerWithAllProductsUC(userMenuItemData);
                case 3432:
                    return new RalbeFen.Reports.StockMovementReportUC(userMenuItemData);
                case 3230:
                    return new ItemWiseProfitibilitySummaryReportUC(userMenuItemData);
                case 3237:
                    return new AccountingBarcodeStockAgingReportUC(userMenuItemData);
                case 3257:
                    return new RalbeFen.LandevelDynamicReports.ChangeBarcodeAttributesUC(userMenuItemData);
                case 3262:
                    return new StockValuationWeightedAverageWithBarcodesUC(userMenuItemData);
                #endregion
                #region Purchase Reports
                // RalbeFen.FusilDynamicReports has no using directive at the top. Every class
                // taken from it in this switch, starting with 3279 here, is therefore written with
                // its full namespace.
                case 3279:
                    return new RalbeFen.FusilDynamicReports.PurchasrRequistionCancellationReport(userMenuItemData);
                case 3280:
                    return new PurchaseIndentReport(userMenuItemData);
                case 3287:
                    return new RalbeFen.LandevelDynamicReports.PendingPurchaseOrdersReportUC(userMenuItemData);
                case 3289:
                    return new RalbeFen.LandevelDynamicReports.PendingMaterialReceiptsReportUC(userMenuItemData);
                case 3295:
                    return new PendingMaterialReturnsReportUC(userMenuItemData);
                case 3312:
                    return new RalbeFen.FusilDynamicReports.LandedCostOnPurchaseReportUC(userMenuItemData);
                case 3299:
                    return new PurchaseReturnsWithTaxesDetailedReport(userMenuItemData);
                case 3300:
                    return new RalbeFen.LandevelDynamicReports.DefineInventoryLevelsReportUC(userMenuItemData);
                case 3301:
                    return new PurchaseBookWithGSTDetailedReportUC(userMenuItemData);
                case 3304:
                    return new RalbeFen.FusilDynamicReports.DefinePreferredVendorReportUC(userMenuItemData);
                case 3306:
                    return new RalbeFen.LandevelDynamicReports.RejectedStockSentToHOReportUC(userMenuItemData);
                case 3308:
                    return new RalbeFen.LandevelDynamicReports.RejectedStockReceivedFromBranchesReportUC(userMenuItemData);
                case 3317:
                    return new PurchaseAnalysisReportUC(userMenuItemData);
                case 3319:
                    return new ItemWiseExecutiveWisePurchaseReport(userMenuItemData);
                case 3320:
                    return new PurchaseBookOnMRPTaxDetailedReportUC(userMenuItemData);
                // 3322 builds PurchaseBookWithGSTDetailedReportUC, the same class as 3301. The two
                // ids open one report class that receives different entries.
                case 3322:
                    return new PurchaseBookWithGSTDetailedReportUC(userMenuItemData);
                #endregion
                #region Sales Reports
                case 3360:
                    return new RalbeFen.LandevelDynamicReports.PendingStockTransferToBranchReportUC(userMenuItemData);
                case 3363:
                    return new RalbeFen.LandevelDynamicReports.ItemWiseProfitabilityDetailedDevExReportUC(userMenuItemData);
                case 3364:
                    return new RalbeFen.LandevelDynamicReports.ItemWiseProfitabilityReportSummaryUC(userMenuItemData);
                case 3365:
                    return new ItemWiseProfitabilityFIFOReportUC(userMenuItemData);
                case 3366:
                    return new RalbeFen.FusilDynamicReports.ItemWiseProfitabilityReportFIFOSummaryUC(userMenuItemData);
                case 3375:
                    return new RalbeFen.LandevelDynamicReports.FundsReceivedFromBranchReportUC(userMenuItemData);
                case 3385:
                    return new StockReplacementReport(userMenuItemData);
                case 3323:
                    return new ProformaSalesReport(userMenuItemData);
                case 3326:
                    return new SalesOrdersReport(userMenuItemData);
                case 3330:
                    return new SalesInvoicesReport(userMenuItemData);
                case 3384:
                    return new RalbeFen.LandevelDynamicReports.NumberOfInvoiceReportUC(userMenuItemData);
                case 3525:
                    return new ProformaSalesStatusReportUC(userMenuItemData);
                case 3332:
                    return new SalesOrdersCancellationReport(userMenuItemData);
                case 3337:
                    return new LoadSheetReport(userMenuItemData);
                case 3338:
                    return new RootSalesReport(userMenuItemData);
                case 3339:
                    return new SalesBookWithTaxesDetailedReportUC(userMenuItemData);
                case 3341:
                    return new SalesReturnsWithTaxesDetailedReportUC(userMenuItemData);
                case 3352:
                    return new RalbeFen.LandevelDynamicReports.PartyWiseProductWiseSalesSummaryReportUC(userMenuItemData);
                case 3355:
                    return new ItemWiseExecutiveWiseSalesReportUC(userMenuItemData);
                case 3356:
                    return new GroupSalesReportUC(userMenuItemData);
                case 3392:
                    return new CustomerGroupWiseBillWiseCustomerSalesAndPaymentsReportUC(userMenuItemData);
                case 3395:
                    return new RalbeFen.LandevelDynamicReports.StockSearchReportUC(userMenuItemData);
                case 3396:
                    return new RalbeFen.LandevelDynamicReports.BarcodeHistoryReportUC(userMenuItemData);
                case 3403:
                    return new BillWisePartyStatementReportUC(userMenuItemData);
                case 3404:
                    return new BarcodePropertiesUpdationUC(userMenuItemData);
                case 3409:
                    return new RalbeFen.LandevelDynamicReports.ShortagesAdvwithCollectionReportUC(userMenuItemData);
                case 3410:
                    return new RalbeFen.LandevelDynamicReports.ShortagesAdvwithCollectionSummaryReportUC(userMenuItemData);
                case 3411:
                    return new StockSearchReportForSMUC(userMenuItemData);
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
                case 3421:
                    return new DayEndReport(userMenuItemData);
                case 3422:
                    return new DayEndClosingReportUC(userMenuItemData);
                case 3427:
                    return new RalbeFen.LandevelDynamicReports.PendingHoldedTransactionsReportUC(userMenuItemData);
                case 3437:
                    return new SalesMISReport(userMenuItemData);
                case 3438:
                    return new SalesBookWithIGSTDetailedReportUC(userMenuItemData);
                // 3438 and 3439 both open SalesBookWithIGSTDetailedReportUC. The picked entry is
                // the only thing that tells the two apart inside the screen.
                case 3439:
                    return new SalesBookWithIGSTDetailedReportUC(userMenuItemData);
                case 3440:
                    return new MonthlyCashDifferenceReport(userMenuItemData);
                case 3441:
                    return new MonthlyCommissionStructureReport(userMenuItemData);
                case 3442:
                    return new MonthlyCommissionReport(userMenuItemData);
                case 3445:
                    return new TreeViewProductGroupWiseSalesSummaryReportUC(userMenuItemData);
                case 3461:
                    return new BranchWiseLotsStatusReportUC(userMenuItemData);
                case 3466:
                    return new SalesInvoicesWithPaymentDetailsReportUC(userMenuItemData);
                case 3475:
                    return new ProductionRawMaterialEstimationReportUC(userMenuItemData);
                case 3487:
                    return new SupplierPurchasesVsBalances(userMenuItemData);
                case 3520:
                    return new CustomerSalesVsBalancesReportUC(userMenuItemData);
                #endregion
                #region CRM Report
                case 3590:
                    return new RalbeFen.LandevelDynamicReports.PartyReportsUC(userMenuItemData);
                case 3601:
                    return new RalbeFen.LandevelDynamicReports.StatisticsReportNewUC(userMenuItemData);
                #endregion CRM Report
                #region Loyality Report
                case 3634:
                    return new BonusPointsListingReportUC(userMenuItemData);
                #endregion
                #region Retail Report
                // The retail reports draw from both RalbeFen.LandevelDynamicReports and
                // RalbeFen.FusilDynamicReports. The prefix on each line is what selects the class,
                // so copying a case means copying its prefix as well.
                case 4502:
                    return new RalbeFen.FusilDynamicReports.RetailSalesInvoiceReportNewUC(userMenuItemData);
                case 4504:
                    return new RalbeFen.LandevelDynamicReports.BillWiseSalesSummaryReportUC(userMenuItemData);
                case 4505:
                    return new RalbeFen.LandevelDynamicReports.SupplierWiseDetailsReportUC(userMenuItemData);
                case 4544:
                    return new RetailPOSReturnsReportUC(userMenuItemData);
                case 4545:
                    return new RalbeFen.LandevelDynamicReports.AccountingStockSearchReportUC(userMenuItemData);
                case 4548:
                    return new RalbeFen.FusilDynamicReports.AccountingBarcodeHistoryReportUC(userMenuItemData);
                case 4550:
                    return new RalbeFen.LandevelDynamicReports.BillWisePurchaseSummaryReportUC(userMenuItemData);
                #region Retail Stock Reports
                case 4517:
                    return new RalbeFen.LandevelDynamicReports.SizeWiseStockBalancesSummary(userMenuItemData);
                case 4527:
                    return new RalbeFen.LandevelDynamicReports.PendingBranchStockIssuesReportUC(userMenuItemData);
                case 4528:
                    return new RalbeFen.FusilDynamicReports.RetailBranchStockReceiptsReportUC(userMenuItemData);
                #endregion Retail Stock Report
                #region Retail Figures
                case 4582:
                    return new RalbeFen.FusilDynamicReports.RetailFastMovingProductsReportUC(userMenuItemData);
                // Ids 4582 and 4584 open the same retail fast-moving report.
                case 4584:
                    return new RalbeFen.FusilDynamicReports.RetailFastMovingProductsReportUC(userMenuItemData);
                case 4593:
                    return new RalbeFen.LandevelDynamicReports.RetailSalesConvertionReportNewUC(userMenuItemData);
                case 4594:
                    return new RalbeFen.LandevelDynamicReports.LoyalityPointsReportUC(userMenuItemData);
                #endregion Retail Figures
                #endregion Retail Report
                #region Education Management Report
                // 4626 reaches one level deeper, into
                // RalbeFen.LandevelDynamicReports.EducationManagementReports. That namespace has
                // no using directive, so the class is written in full. Every education report in
                // this region takes the entry.
                case 4601:
                    return new ClassTimeTableReportDEUC(userMenuItemData);
                case 4603:
                    return new TeacherTimeTableReportDEUC(userMenuItemData);
                case 4605:
                    return new RalbeFen.LandevelDynamicReports.AssignAggregateGradeStructuresToClassReportUC(userMenuItemData);
                case 4612:
                    return new RalbeFen.LandevelDynamicReports.StudentAdmissionReportUC(userMenuItemData);
                case 4614:
                    return new RalbeFen.LandevelDynamicReports.MarksEntryStudentWiseReportUC(userMenuItemData);
                case 4615:
                    return new RalbeFen.LandevelDynamicReports.MarksEntrySubjectWiseReportUC(userMenuItemData);
                case 4617:
                    return new RalbeFen.LandevelDynamicReports.StudentSectionTransferReportUC(userMenuItemData);
                case 4620:
                    return new RalbeFen.LandevelDynamicReports.FeeReceivablesReportUC(userMenuItemData);
                case 4624:
                    return new RalbeFen.FusilDynamicReports.FeeCollectionSummaryReportUC(userMenuItemData);
                case 4626:
                    return new RalbeFen.LandevelDynamicReports.EducationManagementReports.ExamFeeCollectionReport(userMenuItemData);
                case 4630:
                    return new RalbeFen.LandevelDynamicReports.SuccessorsReportUC(userMenuItemData);
                case 4632:
                    return new RalbeFen.LandevelDynamicReports.FeeBalancesReportUC(userMenuItemData);
                case 4634:
                    return new DefaultorsReportFCUC(userMenuItemData);
                case 4636:
                    return new RalbeFen.FusilDynamicReports.SchoolMaterialIssueReportUC(userMenuItemData);
                case 4639:
                    return new IssueBonafiedReportUC(userMenuItemData);
                case 4644:
                    return new RalbeFen.LandevelDynamicReports.AllTeachersReportUC(userMenuItemData);
                case 4648:
                    return new IDCardPrintUC(userMenuItemData);
                case 4650:
                    return new ClassWiseExamReportUC(userMenuItemData);
                case 4651:
                    return new AnnualExamReportforNoticeBoardUC(userMenuItemData);
                case 4672:
                    return new RalbeFen.LandevelDynamicReports.ExamWiseAttendanceReportUC(userMenuItemData);
                case 4674:
                    return new RalbeFen.LandevelDynamicReports.StudentMonthlyAttendanceReportUC(userMenuItemData);
                case 4678:
                    return new RalbeFen.LandevelDynamicReports.BooksIssuetoStudentReportUC(userMenuItemData);
                case 4679:
                    return new RalbeFen.LandevelDynamicReports.BooksReceivedfromStudentReportUC(userMenuItemData);
                case 4680:
                    return new RalbeFen.LandevelDynamicReports.PendingBooksReportUC(userMenuItemData);
                #endregion Education Management Report
                #region Hotel Management Report
                // 4739 and 4740 open two separate classes: DailyRoomSalesAndRevenueReportUC from
                // RalbeFen.LandevelDynamicReports, and RoomSalesAndRevenueReportUC, which is
                // unqualified. A change to one report does not reach the other id.
                case 4693:
                    return new RoomAvailabilityGraphReportUC(userMenuItemData);
                case 4705:
                    return new RoomCollectionReport(userMenuItemData);
                case 4706:
                    return new RoomCollectionSummaryReport(userMenuItemData);
                case 4709:
                    return new PartyReceivablesReport(userMenuItemData);
                case 4710:
                    return new HotelDayEndCollectionReportUC(userMenuItemData);
                #region Conference Hall
                case 4735:
                    return new PoliceStationReportUC(userMenuItemData);
                case 4739:
                    return new RalbeFen.LandevelDynamicReports.DailyRoomSalesAndRevenueReportUC(userMenuItemData);
                case 4740:
                    return new RoomSalesAndRevenueReportUC(userMenuItemData);
                #endregion
                #endregion
                #region Restaurant Reports
                // 4790 opens DayEndClosingReportForHotelKotUC. This class is apart from
                // DayEndClosingReportUC at 3422 and SMDayEndClosingReportUC at 4858, so each
                // day-end id has its own screen.
                case 4755:
                    return new KOTReport(userMenuItemData);
                case 4770:
                    return new KOTBillsDetailedReport(userMenuItemData);
                case 4779:
                    return new TakeAwaySummaryReportUC(userMenuItemData);
                case 4790:
                    return new DayEndClosingReportForHotelKotUC(userMenuItemData);
                case 4792:
                    return new SalesSummaryUserWiseReportUC(userMenuItemData);
                case 4794:
                    return new UserWiseCollectionsReportUC(userMenuItemData);
                case 4796:
                    return new UserWiseCollectionsDetailedReportUC(userMenuItemData);
                #endregion Restaurant Reports
                // 4901 stands outside any region, between the restaurant and outlet reports. It is
                // matched like every other case.
                case 4901:
                    return new VehicleOpeningStockReportUC(userMenuItemData);
                #region Outlet Reports
                // 4857 opens RalbeFen.FusilDynamicReports.DayEndReportUC, which is not the
                // DayEndReport class built at 3421. The two ids show different classes.
                case 4810:
                    return new SMPurchaseVouchersReportUC(userMenuItemData);
                case 4819:
                    return new SMGoodsReturnsReportUC(userMenuItemData);
                case 4825:
                    return new SMPendingStockTransferOutReportUC(userMenuItemData);
                case 4826:
                    return new SMStockTransferINReportUC(userMenuItemData);
                case 4857:
                    return new RalbeFen.FusilDynamicReports.DayEndReportUC(userMenuItemData);
                case 4858:
                    return new RalbeFen.LandevelDynamicReports.SMDayEndClosingReportUC(userMenuItemData);
                case 4867:
                    return new SMPendingHoldedTransactionReportUC(userMenuItemData);
                case 4868:
                    return new SMHoldTransactionCancellationReportUC(userMenuItemData);
                #endregion Outlet Reports
                #region Automobile Module
                case 4905:
                    return new RalbeFen.LandevelDynamicReports.VehiclePendingPurchaseOrdersReportUC(userMenuItemData);
                case 4907:
                    return new RalbeFen.LandevelDynamicReports.VehiclePendingMaterialReceiptsReportUC(userMenuItemData);
                case 4924:
                    return new ClosePDIJobcardReportUC(userMenuItemData);
                case 4926:
                    return new PDIClaimSentReportUC(userMenuItemData);
                case 4953:
                    return new RalbeFen.FusilDynamicReports.ServiceEstimationsReportUC(userMenuItemData);
                case 4956:
                    return new RalbeFen.LandevelDynamicReports.SparesRequestReportUC(userMenuItemData);
                case 4957:
                    return new RalbeFen.LandevelDynamicReports.SparesIssuesReportUC(userMenuItemData);
                case 4958:
                    return new RalbeFen.LandevelDynamicReports.PendingSparesIssuesReportUC(userMenuItemData);
                case 4965:
                    return new RalbeFen.FusilDynamicReports.PendingSparesRequestReportUC(userMenuItemData);
                case 4967:
                    return new RalbeFen.LandevelDynamicReports.WarrantyClaimsReportUC(userMenuItemData);
                case 4968:
                    return new RalbeFen.LandevelDynamicReports.PendingWarrantyClaimsReportUC(userMenuItemData);
                case 4969:
                    return new RalbeFen.LandevelDynamicReports.WarrantyClaimsReceivedReportUC(userMenuItemData);
                case 4974:
                    return new RalbeFen.LandevelDynamicReports.ReceiveDocumentsReportUC(userMenuItemData);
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
                // An entry whose MenuItemId is 5000 reaches VehicleStockLedgerReportUC only when
                // its BaseMenuItemId is zero or less and it carries no positive user report id.
                // With BaseMenuItemId 2130, the same entry opens SalesInvoicesUC instead.
                case 5000:
                    return new VehicleStockLedgerReportUC(userMenuItemData);
                case 5014:
                    return new VehicleStockInOutReportUC(userMenuItemData);
                case 5016:
                    return new VehicleWiseProfitabilityReportUC(userMenuItemData);
                case 5025:
                    return new VehicleAgingReportUC(userMenuItemData);
                case 5107:
                    return new RalbeFen.LandevelDynamicReports.UserWiseDailyCollectionReportUC(userMenuItemData);
                #endregion Automobile Module
                #region Public Works
                case 5207:
                    return new ExpenditureReportUC(userMenuItemData);
                #endregion Public Works
                #region HR & Payroll Reports
                // Each of 5453 to 5492 opens one class. 5467 comes from
                // RalbeFen.LandevelDynamicReports and 5488 from RalbeFen.FusilDynamicReports,
                // while the rest are unqualified.
                case 5453:
                    return new EmployeePeriodicAttendanceReportUC(userMenuItemData);
                case 5467:
                    return new RalbeFen.LandevelDynamicReports.HoldPayslipsReportUC(userMenuItemData);
                case 5477:
                    return new PFContributionReportUC(userMenuItemData);
                case 5485:
                    return new PayRollPendigLoansReportUC(userMenuItemData);
                case 5488:
                    return new RalbeFen.FusilDynamicReports.EmployeeLoanLedgerReportUC(userMenuItemData);
                case 5492:
                    return new PayRollDeductedAdvancesReportUC(userMenuItemData);
                // Ids 5488 and 5495 open the same loan ledger report.
                case 5495:
                    return new RalbeFen.FusilDynamicReports.EmployeeLoanLedgerReportUC(userMenuItemData);
                #endregion HR & Payroll
                #region Hospital Management
                case 5503:
                    return new HSPAppointmentsBookingCancellationReportUC(userMenuItemData);
                case 5508:
                    return new HSPAdmittedPatientsReportUC(userMenuItemData);
                case 5509:
                    return new HSPAdmittedPatientsDetailReportUC(userMenuItemData);
                case 5517:
                    return new RalbeFen.LandevelDynamicReports.HospitalManagementReports.HSPInvestigationsPendingBillCollectionReportUC(userMenuItemData);
                #region OPReceipts
                case 5530:
                    return new HSPPatientReceiptsReportUC(userMenuItemData);
                #endregion OPReceipts
                case 5532:
                    return new HSPPatientPaymentReportUC(userMenuItemData);
                case 5544:
                    return new HSPPatientRecieptsRequestCancellationsReportUC(userMenuItemData);
                case 5556:
                    return new HSPPendingDoctorsVisitRequestReportUC(userMenuItemData);
                case 5560:
                    return new HSPDoctorsVisitReport(userMenuItemData);
                #endregion Hospital Management
                #region Manufacturing
                // 5654 and 5675 use RalbeFen.LandevelDynamicReports directly, while 5686, 5697,
                // 5705, 5723 and 5726 use its Production sub-namespace. 5690 and 5727 use the
                // FusilDynamicReports.Production namespace.
                case 5654:
                    return new RalbeFen.LandevelDynamicReports.ProductionPurchaseVouchersWithCostReportUC(userMenuItemData);
                case 5685:
                    return new ProductionProductionPlanningReportUC(userMenuItemData);
                case 5686:
                    return new RalbeFen.LandevelDynamicReports.Production.ProductionProductionOrderReportUC(userMenuItemData);
                case 5687:
                    return new ProductionMaterialIndentAgainestProductionOrderReportUC(userMenuItemData);
                case 5690:
                    return new RalbeFen.FusilDynamicReports.Production.ProductionMaterialReceiptsAgainstOrderReportUC(userMenuItemData);
                case 5692:
                    return new ProductionCloseProductionOrderReportUC(userMenuItemData);
                case 5696:
                    return new AssignStandardRatestoFinishedProductsReportUC(userMenuItemData);
                case 5697:
                    return new RalbeFen.LandevelDynamicReports.Production.PendingProductionProductionOrderReportUC(userMenuItemData);
                case 5698:
                    return new PendingProductionMaterialIndentsReportUC(userMenuItemData);
                case 5675:
                    return new RalbeFen.LandevelDynamicReports.ProductionPendingDeliveriesReportUC(userMenuItemData);
                case 5684:
                    return new RalbeFen.FusilDynamicReports.ProductionSalesBookReportUC(userMenuItemData);
                case 5701:
                    return new ProductionPowerConsumptionReportUC(userMenuItemData);
                case 5702:
                    return new ProductionLogSheetReportUC(userMenuItemData);
                case 5705:
                    return new RalbeFen.LandevelDynamicReports.Production.RG1DailyStockAccountReportUC(userMenuItemData);
                case 5867:
                    return new PendingProductionDeliveriesNewReportUC(userMenuItemData);
                case 5869:
                    return new GoodsReturnedAgainestDeliveryReportUC(userMenuItemData);
                case 5716:
                    return new ProductionStockLedgerReportUC(userMenuItemData);
                case 5719:
                    return new CostSheetComparisonReportUC(userMenuItemData);
                case 5721:
                    return new FinishedGoodCostingUC(userMenuItemData);
                case 5723:
                    return new RalbeFen.LandevelDynamicReports.Production.JobworkPlanningReportUC(userMenuItemData);
                case 5726:
                    return new RalbeFen.LandevelDynamicReports.Production.InvoiceAgainstJobworkReportUC(userMenuItemData);
                case 5727:
                    return new RalbeFen.FusilDynamicReports.Production.CloseJobworkOrderReportUC(userMenuItemData);
                case 5729:
                    return new MaterialReturnFromJobworkReportUC(userMenuItemData);
                case 5732:
                    return new PendingJobworkPlanningInReport(userMenuItemData);
                case 5734:
                    return new MaterialIssuesToProductionForJWInReport(userMenuItemData);
                case 5736:
                    return new PendingMRFromProductionForJWInReport(userMenuItemData);
                case 5742:
                    return new CloseJobworkPlanningInReportUC(userMenuItemData);

                #region Factory Works
                case 5758:
                    return new ProductionFENTAZAPendingStockTransferToBranchReportUC(userMenuItemData);
                case 5764:
                    return new PacksWiseStockLedgerReport(userMenuItemData);
                case 5765:
                    return new RalbeFen.Reports.StockBalancesReport(userMenuItemData);
                case 5766:
                    return new PacksWiseStockBalancesReport(userMenuItemData);
                case 5780:
                    return new ProductionFENTAZAProductionPlanningAllocationReport(userMenuItemData);
                case 5781:
                    return new ProductionFENTAZAProductionReplanningReport(userMenuItemData);
                case 5784:
                    return new ProductionFENTAZAStagesExecutionReport(userMenuItemData);
                case 5785:
                    return new ProductionFENTAZAMaterialIssuesToProductionReport(userMenuItemData);
                // 5787 builds ProductionFENTAZAStagesExecutionReport, the same class as 5784. Both
                // ids open one report, told apart only by the entry.
                case 5787:
                    return new ProductionFENTAZAStagesExecutionReport(userMenuItemData);
                case 5788:
                    return new ProductionFENTAZAPendingMaterialReceiptsReport(userMenuItemData);
                case 5790:
                    return new ProductionFENTAZAMaterialReceiptsFromProductionReport(userMenuItemData);
                case 5810:
                    return new ProductionFENTAZAProductionPlanningReallocationReport(userMenuItemData);
                #endregion Factory Works
                case 5898:
                    return new RalbeFen.LandevelDynamicReports.ImportVehicleOpeningStockReportUC(userMenuItemData);
                case 5908:
                    return new RalbeFen.FusilDynamicReports.ImportCustomerReceiptsReportUC(userMenuItemData);
                case 5918:
                    return new RalbeFen.LandevelDynamicReports.ImportVehicleTransferAgingReportUC(userMenuItemData);
                #endregion Manufacturing
                #region Tools
                // 9802 constructs Backup with the argument false, and this is the only place in
                // the switch that creates it. The scheduler started by 9957 is a separate outside
                // process, not this control.
                case 9802:
                    return new ZendaVan.Settings.Backup(false);
                case 9803:
                    return new ZendaVan.Settings.ApplicationSettings();
                case 9804:
                    return new ZendaVan.Settings.UserShortcuts();
                case 9805:
                    return new ZendaVan.Settings.UserStartUpScreen();
                case 9807:
                    // GarlaRex.Masters has no using directive, so AccountsCreationUC is written
                    // with its namespace. It and ProductCreationUC at 9808 both receive the entry.
                    return new GarlaRex.Masters.AccountsCreationUC(userMenuItemData);
                case 9808:
                    return new RalbeFen.Masters.ProductCreationUC(userMenuItemData);
                case 1189:
                    return new RalbeFen.Tools.AssignCurrencyExchangeRatesUC(userMenuItemData);
                // 9809 to 9823 come from RalbeFen.Importing and are built without the entry, so
                // all four importers open with no menu context.
                case 9809: return new RalbeFen.Importing.ImportGroups();
                case 9811:
                    return new RalbeFen.Importing.ImportMasters();
                case 9812:
                    return new RalbeFen.Importing.ImportProducts();
                case 9823:
                    return new RalbeFen.Importing.CheckProducts();
                case 9830:
                    return new UpdateProductRatesNewUC();
                case 9835:
                    return new UpdateProductTaxesUC();
                case 9848:
                    return new ModifyProductofBarcodeUC(userMenuItemData);
                case 9850:
                    return new ZendaVan.Settings.PrintBarcodeUC(userMenuItemData);
                case 9855:
                    return new ZendaVan.Settings.GeneralSettingsUC();
                case 9900:
                    return new ZendaVan.Tools.CompanyInfo();
                case 9905:
                    return new ZendaVan.Security.UserRights();
                case 9906:
                    return new RalbeFen.LandevelDynamicReports.EditTransactionsReportUC(userMenuItemData);
                case 9911:
                    return new RalbeFen.Tools.MasterConfigurationUC();
                case 9916:
                    // The procedure-creation control is built first and handed to the report
                    // generation screen, which hosts it.
                    ZendaVan.BriroRen.CreateProcedureUC createProcedureUC = new ZendaVan.BriroRen.CreateProcedureUC();
                    // A new CreateProcedureUC is made on every call together with its host screen,
                    // so two open report generation screens never share one procedure control.
                    return new GarlaRex.UserReports.NewReportGenerationUC(createProcedureUC);
                case 9919:
                    return new RalbeFen.Tools.BarcodeConfiguration(userMenuItemData);
                case 9921:
                    return new ZendaVan.Tools.OptionsUserControl();
                case 9946:
                    return new UserDefinedReportUC(userMenuItemData);

                #region Voucher Re-Numbering
                // Unlike every other case, this one breaks out of the switch instead of returning.
                // Control then reaches the final return and the caller gets an empty UserControl.
                case 9957:
                    // Here is a worked case. An entry with MenuItemId 4502, UserReports true and
                    // UserReportId 9957 resolves to 9957 and lands here, so it starts the
                    // scheduler instead of opening the retail report. Nothing here catches
                    // exceptions, so a failure inside Process.Start reaches the caller of
                    // GetUCData.
                    RunBackupSchedulerApp();
                    break;
                #endregion
                case 9960:
                    return new CyviRex.SyncWindowUC();

                #region Barcode Modifying
                // 9966 passes the entry to SMBarcodeModificationUC, while 9967 builds
                // RetailBarcodeModificationUC with no argument. Only the first of the two sees its
                // menu context.
                case 9966:
                    return new SMBarcodeModificationUC(userMenuItemData);
                case 9967:
                    return new RetailBarcodeModificationUC();
                #endregion

                #region Adhoc Data Updation
                // All three ids in this region take the entry. 9973 opens a room-services screen
                // even though it sits among the adhoc updates.
                case 9971:
                    return new AdhocProductWiseSalesUC(userMenuItemData);
                case 9973:
                    return new ReverseDeletionOfLinkedTransactionsInRoomServicesUC(userMenuItemData);
                case 9977:
                    return new AdhocSalesWithTaxesUC(userMenuItemData);
                #endregion
                case 9978:
                    return new ZendaVan.Security.IndexRebuildUC();
                case 9980:
                    return new ZendaVan.Others.AboutUsUC();
                #endregion Tools
                // 3000102 to 3000114 are ECM report screens that take the entry, while the ECM
                // masters from 1000102 to 1000120 near the top take none. The seven-digit ids
                // match like any other int value.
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
                // 1883 and 1887 share the TMS region with report 3869. The two masters get no
                // entry, and the report gets it.
                case 1883:
                    return new Workers();
                case 1887:
                    return new JobWorks();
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
                case 9280:
                    return new RalbeFen.CloakRoomAndLocker.Reports.CloakRoomAndLockerRemainingLaggageReportUC(userMenuItemData);
                case 9283:
                    return new RalbeFen.CloakRoomAndLocker.Reports.CloakRoomAndLockerSettlementReportUC(userMenuItemData);
                #endregion
                #region Hall
                case 9241:
                    return new HallInAndOutUC(userMenuItemData);
                // Ids 9241, 9243 and 9245 share the hall screen.
                case 9243:
                    return new HallInAndOutUC(userMenuItemData);
                case 9245:
                    return new HallInAndOutUC(userMenuItemData);
                // HallConfigurationUC at 9248 is the only configuration screen in the hall group.
                // The in, out and report screens around it each take the entry.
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
                // 9301 and 9303 both build JewelleryPurchaseVoucherUC with the entry. The screen
                // tells them apart only through the entry's fields.
                case 9301:
                    return new JewelleryPurchaseVoucherUC(userMenuItemData);
                case 9303:
                    return new JewelleryPurchaseVoucherUC(userMenuItemData);
                case 9305:
                    return new JewellerySalesOrdersUC(userMenuItemData);
                case 9307:
                    return new JewellerySalesInvoicesUC(userMenuItemData);
                case 9310:
                    return new JewellerySalesReturnsUC(userMenuItemData);
                case 9313:
                    return new JewelleryPurchaseReturnsUC(userMenuItemData);
                case 9323:
                    return new JewelleryPurchaseVoucherReportUC(userMenuItemData);
                case 9325:
                    return new JewellerySalesOrdersReportUC(userMenuItemData);
                case 9329:
                    return new JewellerySalesInvoiceReportUC(userMenuItemData);
                case 9332:
                    return new JewelleryPurchaseReturnsReportUC(userMenuItemData);
                case 9345:
                    return new JewelleryOldGoldCreditVoucherReportUC(userMenuItemData);
                case 9346:
                    return new JewelleryOldGoldCreditVoucherPendingReportUC(userMenuItemData);
                #endregion
                // These five-digit ids are 10000 above 3051, 3065 and 3071, whose cases open
                // TrialBalanceReportUC, TradingAndProfitAndLossAccountReportUC and
                // BalanceSheetSummaryReportNewUC. The FI_ classes here are separate from those and
                // come from RalbeFen.Reports.
                case 13051:
                    return new RalbeFen.Reports.FI_TrialBalanceReportUC(userMenuItemData);
                case 13065:
                    return new RalbeFen.Reports.FI_TradingAndProfitAndLossReportUC(userMenuItemData);
                case 13071:
                    return new RalbeFen.Reports.FI_BalanceSheetSummaryReportUC(userMenuItemData);

                // Unmapped ids, including zero and negative ones, get a blank control, not an
                // exception or null.
                default:
                    // A new blank control is made on every miss. A caller shows an empty area with
                    // no message when an entry's resolved id has no case, including a base or user
                    // report id that points nowhere.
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
            // ConnStr1IsCloud is read from the static session at the moment of the call, so the
            // session must already be filled in. When the flag is true, no path check or process
            // start happens.
            if (!TalleTor.Constants.LoginUserSession.ConnStr1IsCloud)
            {
                // BaseDirectory normally ends with a directory separator, which lets the file name
                // be appended directly.
                string exepath = AppDomain.CurrentDomain.BaseDirectory + "ZalmeVik.exe";
                // A missing executable is skipped silently, so the menu entry simply does nothing.
                if (System.IO.File.Exists(exepath))
                {
                    // WorkingDirectory is left at its default, so this start info does not give
                    // the scheduler BaseDirectory as its current directory. The scheduler receives
                    // only the file name and arguments set below.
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
