/*
 * Holds the state behind a payslip screen and converts it to and from the XML that the database
 * procedures exchange. The constructor loads master lists. EmployeeBodyFilling then fetches an
 * employee's pay structure, spreads its components over earnings, deductions, Emplr and Emp grids,
 * and evaluates component formulas against a dummy lookup collection. It also merges ad hoc
 * amounts and derives NAPSA and PAYE deduction rows from the footer earnings. The Get…XElement
 * builders serialize the header, grids, PAYE bands, OT hours, adjustments, pending records and
 * ledger lines, often under attribute names that do not describe the payslip field they carry, and
 * the …FillingValues readers take those same attributes back when a saved payslip is reopened, so
 * each builder and reader pair must change together. Totals live in two footer objects shared with
 * the screen, so the Update methods must run after any grid change and before UpdateNetSalary
 * reads them.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using BrivaVio;
using TalleTor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia
{
    /// <summary>
    /// All state is held in public fields, lists and observable collections that other code reads
    /// and mutates in place. Many methods read values that another method must have set first, so
    /// the call order noted on each method is part of how the class works.
    /// </summary>
    public class GeneratePaySlipViewModel
    {
        /// <summary>
        /// Set once by the constructor and written into the MenuItemId attribute of most rows the
        /// builders produce.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Zero for a new payslip. The three header readers take the saved TransId only in edit
        /// mode and otherwise set it back to zero, so a copied transaction is written out with
        /// TransId 0.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Counter for pending ids issued by GetPendingDataXElementPaySlip when no BodyPendingId
        /// was loaded. It starts at 0, so the first id issued is 1, the next 2, and so on for the
        /// life of this instance.
        /// </summary>
        public long _pendingId;

        /// <summary>
        /// Receives header selections, attendance figures and computed totals. It is constructed
        /// with a reference back to this view model.
        /// </summary>
        public GeneratePaySlipData _generatePaySlipData;

        public PayStructureComponentsData _payStructureComponentData;
        /// <summary>
        /// _footerData is the single row that the constructor places in _footerDataSource. The
        /// Update methods write into this existing object, so assigning a new object to the field
        /// would leave the collection showing the old one.
        /// </summary>
        public PayStructureComponentsData _footerData;

        public List<CommonMstData> LeaveStructureslist = new List<CommonMstData>();
        public List<CommonMstData> EmployeeList;
        /// <summary>
        /// Starts empty, and the constructor does not fill it. The header readers pass it to
        /// lh.ValidateWithGivenIdAndList when restoring BranchId.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> LeaveTypeList;
        public List<CommonMstData> AdvanceAccountList = new List<CommonMstData>();
        public List<CommonMstData> PayementAccountList = new List<CommonMstData>();
        public List<CommonMstData> PayLocationList = new List<CommonMstData>();
        public List<CommonMstData> PayStructureList;
        public List<CommonMstData> DesignationList;
        public List<CommonMstData> DepartmentList;
        public List<CommonMstData> PayComponentList;

        public List<string> InstrumentTypesList;
        /// <summary>
        /// Created empty by the constructor. HeaderFillingValues restores the month only when this
        /// list holds an entry whose Id equals the saved Name attribute; otherwise Month keeps its
        /// previous value.
        /// </summary>
        public List<MstType> MonthsList;
        /// <summary>
        /// Matched by Id when a saved header carries IdProofId or RoundoffAccountId. When nothing
        /// matches, RoundoffType is left as it was.
        /// </summary>
        public List<MstType> roundoffTypeList = new List<MstType>();
        /// <summary>
        /// Filled by GetYerasList from the constructor. HeaderFillingValues looks the saved year up
        /// here by Id.
        /// </summary>
        public List<CommonMstData> YearsList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();

        public ObservableCollection<PayStructureComponentsData> _payStructureComponentsDataSource;
        /// <summary>
        /// PAYE tax bands, in the order GetPAYEData walks them. Both band loaders clear this
        /// collection before adding to it.
        /// </summary>
        public ObservableCollection<PayStructureComponentsData> _payeDataSource;
        public ObservableCollection<PayStructureComponentsData> _footerDataSource;
        /// <summary>
        /// Lookup set for formula tokens: RecursiveString resolves each $$id@@ against the first
        /// row here with that PayComponent Id. It holds BasisId 1 earnings rows, which never reach
        /// the earnings grid, plus the formula earnings rows. None of the builders serialize it.
        /// </summary>
        public ObservableCollection<PayStructureComponentsData> _payComponentsDummyDataSource;

        //Deduction Properties
        public ObservableCollection<PayStructureComponentsData> _generatePaySilpDeductionsDataSource;
        /// <summary>
        /// Sole row of _generatePaySilpDeductionsfooterDataSource. UpdateFooterDataForDeductions
        /// writes the deduction totals into it, and UpdateNetSalary reads its DeductionAmount
        /// rather than the copy kept on _footerData.
        /// </summary>
        public PayStructureComponentsData _deductionsfooterData;
        public ObservableCollection<PayStructureComponentsData> _generatePaySilpDeductionsfooterDataSource;
        /// <summary>
        /// Holds the OTHours read from the TotalAmount attribute of a saved RoomCheckIn header. It
        /// is kept here until the FinanceReceipts element has been processed, and then
        /// FillingValuesForServer copies it onto _generatePaySlipData.OTHours.
        /// </summary>
        public decimal _editOTHours = 0;
        /// <summary>
        /// Rows whose Adjustments is above zero become both PendingSetoff rows and BillsAdjusment
        /// rows when saving.
        /// </summary>
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        /// <summary>
        /// Read by CalculateAdjustedLeaves and CalculateLOPDays, and written out by both
        /// leave-adjustment builders.
        /// </summary>
        public ObservableCollection<PayrollLeavesAdjustmentsData> _leavesAdjustmentsDataSource;
        /// <summary>
        /// Per-row monthly loan and advance instalments. UpdateloanAmountData totals them, and the
        /// loan and advance pending builders emit one set-off row for each qualifying entry.
        /// </summary>
        public ObservableCollection<PayRollModel.PayRollLoansBodyData> _loansDataSource;
        ListHelper lh;

        /// <summary>
        /// Both the ContraAccountId and the VATAccountId of a saved Header are validated against
        /// this one list.
        /// </summary>
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();

        public PayStructureComponentsData _emplrPayStructureComponentData;
        public PayStructureComponentsData _empPayStructureComponentData;

        /// <summary>
        /// ComponentType 3 rows from the pay structure land in the Emplr grid and type 4 rows in
        /// the Emp grid. Their Earnings totals feed CTC in UpdateNetSalary but not NetSalary.
        /// </summary>
        public ObservableCollection<PayStructureComponentsData> _emplrPayStructureComponentsDataSource;
        public ObservableCollection<PayStructureComponentsData> _empPayStructureComponentsDataSource;
        DataConnHelper dch;

        /// <summary>
        /// OT rows restored from a saved OT element. Only rows with OTHours above zero are written
        /// back by GetOTDataXElement, and UpdateFooterInOTWindow totals them.
        /// </summary>
        public ObservableCollection<PayStructureComponentsData> _OTPayComponentsDataSource;
        public ObservableCollection<PayStructureComponentsData> _leavesDataSource;

        /// <summary>
        /// Loads the master lists that loaded ids are validated against, creates every grid
        /// collection, puts the two footer rows into their one-item collections and fills
        /// YearsList. No pay structure is loaded until EmployeeBodyFilling or a FillingValues
        /// method runs.
        /// </summary>
        public GeneratePaySlipViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            lh = new ListHelper();
            dch = new DataConnHelper();

            _generatePaySlipData = new GeneratePaySlipData(this);

            EmployeeList = new List<CommonMstData>();
            LeaveTypeList = new List<CommonMstData>();

            _payStructureComponentData = new PayStructureComponentsData();
            _footerData = new PayStructureComponentsData();

            _emplrPayStructureComponentData = new PayStructureComponentsData();
            _empPayStructureComponentData = new PayStructureComponentsData();

            PayStructureList = new List<CommonMstData>();
            DesignationList = new List<CommonMstData>();
            DepartmentList = new List<CommonMstData>();
            // The master lists are fetched once here. The header and body readers later validate
            // saved ids against these snapshots rather than fetching the lists again.
            DepartmentList = lh.GetCommonMstDataList(MstTypeId.Department);
            DesignationList = lh.GetCommonMstDataList(MstTypeId.Designation);
            PayComponentList = lh.GetCommonMstDataList(MstTypeId.ComponentSet);
            EmployeeList = lh.GetCommonMstDataList(MstTypeId.Employee);
            PayStructureList = lh.GetCommonMstDataList(MstTypeId.PayStructets);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            LeaveStructureslist = lh.GetCommonMstDataList(MstTypeId.LeaveStructures);
            PayLocationList = lh.GetCommonMstDataList(MstTypeId.Project);
            MonthsList = new List<MstType>();

            _payStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();

            _payComponentsDummyDataSource = new ObservableCollection<PayStructureComponentsData>();

            _payeDataSource = new ObservableCollection<PayStructureComponentsData>();

            _footerDataSource = new ObservableCollection<PayStructureComponentsData>();
           // The footer object is added once and then only mutated, which keeps the bound footer
           // row in step with every Update call. The deductions footer below follows the same
           // arrangement.
           _footerDataSource.Add(_footerData);

            _generatePaySilpDeductionsDataSource = new ObservableCollection<PayStructureComponentsData>();

            _generatePaySilpDeductionsfooterDataSource = new ObservableCollection<PayStructureComponentsData>();
            _deductionsfooterData = new PayStructureComponentsData();
            _generatePaySilpDeductionsfooterDataSource.Add(_deductionsfooterData);

            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _leavesAdjustmentsDataSource = new ObservableCollection<PayrollLeavesAdjustmentsData>();
            _loansDataSource = new ObservableCollection<PayRollModel.PayRollLoansBodyData>();

            _emplrPayStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
            _empPayStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();

            _OTPayComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();

            _leavesDataSource= new ObservableCollection<PayStructureComponentsData>();

             // YearsList is the only year source that HeaderFillingValues uses, so it has to be
             // filled before any saved header is restored.
             GetYerasList();
        }

        #region Getting Methods

        /// <summary>
        /// Appends one CommonMstData for each of the 14 years in the loop range. Each entry's Id is
        /// the year number and its Name is the same number as text, so a saved LastName attribute
        /// holding a year maps straight onto an entry by Id. Calling it again would append the same
        /// 14 entries a second time.
        /// </summary>
        private void GetYerasList()
        
        {
            for(int i=2017; i <= 2030; i++)
            {
                CommonMstData cmd = new CommonMstData();
                cmd.Name = Convert.ToString(i);
                cmd.Id = i;
                YearsList.Add(cmd);
            }

        }

        #endregion

        #region Update Methods

        /// <summary>
        /// Recomputes _footerData from the grids: Amount and Earnings from the earnings grid,
        /// deduction totals from the deductions grid, and the Emplr and Emp totals from their
        /// grids. It then copies TotalEarnings, EmplrEarnings and EmpEarnings onto the payslip
        /// data, and an empty grid sums to zero. It does not touch _deductionsfooterData, which is
        /// what UpdateNetSalary reads, so UpdateFooterDataForDeductions must also run before net
        /// salary is recalculated.
        /// </summary>
        public void UpdateFooterData()
        {
            // For example, earnings rows with Amount/Earnings of 3000/2700 and 1500/1500 give a
            // footer Amount of 4500 and Earnings of 4200.
            _footerData.Amount = _payStructureComponentsDataSource.Sum(x => x.Amount);
            _footerData.Earnings = _payStructureComponentsDataSource.Sum(x => x.Earnings);
            _generatePaySlipData.TotalEarnings = _footerData.Earnings;
            _footerData.DeductionAmount = _generatePaySilpDeductionsDataSource.Sum(x => x.DeductionAmount);
            _footerData.DeductionEntitlement= _generatePaySilpDeductionsDataSource.Sum(x => x.DeductionEntitlement);
            
            _footerData.EmplrEntitlement = _emplrPayStructureComponentsDataSource.Sum(x => x.EmplrEntitlement);
            _footerData.EmplrEarnings = _emplrPayStructureComponentsDataSource.Sum(x => x.EmplrEarnings);

            _footerData.EmpEntitlement = _empPayStructureComponentsDataSource.Sum(x => x.EmpEntitlement);
            _footerData.EmpEarnings = _empPayStructureComponentsDataSource.Sum(x => x.EmpEarnings);
            _generatePaySlipData.EmplrEarnings = _footerData.EmplrEarnings;
            _generatePaySlipData.EmpEarnings = _footerData.EmpEarnings;
        }

        /// <summary>
        /// Totals every row of the loans grid. UpdateNetSalary must come after this call for the
        /// current instalments to be subtracted.
        /// </summary>
        public void UpdateloanAmountData()
        {
            _generatePaySlipData.LoanAmountPerMonth = _loansDataSource.Sum(x => x.LoanAmountPerMonth);
            _generatePaySlipData.AdvanceAmountPerMonth = _loansDataSource.Sum(x => x.AdvanceAmountPerMonth);
        }
        /// <summary>
        /// Reads only footer and payslip fields, so it must run after UpdateFooterData,
        /// UpdateFooterDataForDeductions and UpdateloanAmountData. For example, Earnings 5000,
        /// deductions 800, loan 300 and advance 200 give netEarnings 4200 and NetSalary 3700. The
        /// result goes negative when deductions and instalments exceed earnings.
        /// </summary>
        public void UpdateNetSalary()
        {
            decimal netEarnings = _footerData.Earnings - _deductionsfooterData.DeductionAmount;
            decimal loandAdvanceAmount = _generatePaySlipData.LoanAmountPerMonth + _generatePaySlipData.AdvanceAmountPerMonth;
            // CTC is GrossSalary plus the Emplr and Emp footer totals, for example 6000 + 500 +
            // 200 = 6700. It does not depend on deductions or on the earnings grid.
            decimal grossSalary = _generatePaySlipData.GrossSalary + _footerData.EmplrEarnings + _footerData.EmpEarnings;
            _generatePaySlipData.CTC = grossSalary;
            _footerData.CTC = _generatePaySlipData.CTC;
            _generatePaySlipData.NetDeductions = _deductionsfooterData.DeductionAmount;
            _generatePaySlipData.NetSalary = netEarnings - loandAdvanceAmount;
        }

        /// <summary>
        /// Writes the deduction totals into the deductions footer row. The NAPSA filling,
        /// GetNAPSAandPAYEData, GetPayComponentsData and EmployeeBodyFilling call it after changing
        /// the deductions grid.
        /// </summary>
        public void UpdateFooterDataForDeductions()
        {
            _deductionsfooterData.DeductionAmount = _generatePaySilpDeductionsDataSource.Sum(x => x.DeductionAmount);
            _deductionsfooterData.DeductionEntitlement = _generatePaySilpDeductionsDataSource.Sum(x => x.DeductionEntitlement);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds a Header/HeaderData pair from the current selections. Branch, EmployeeName,
        /// Designation, Department, PayStructure and Executive must all be set, since each one's Id
        /// is read directly.
        /// </summary>
        public XElement GeneratePaySlipHeaderXele()
        {
            XElement headersXEle = new XElement("Header");
            XElement headerXEle = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                 new XAttribute("Date", _generatePaySlipData.DateAsString),
                                                new XAttribute("BranchId", _generatePaySlipData.Branch.Id),
                                                new XAttribute("Month", _generatePaySlipData.Month),
                                                new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id),
                                                new XAttribute("DesignationId", _generatePaySlipData.Designation.Id),
                                                new XAttribute("DepartmentId", _generatePaySlipData.Department.Id),
                                                new XAttribute("PayStructureId", _generatePaySlipData.PayStructure.Id),
                                                new XAttribute("NoOfWorkingDays", _generatePaySlipData.WorkingDays),
                                                new XAttribute("Leaves", _generatePaySlipData.Leaves),
                                                new XAttribute("AdjustedDays", _generatePaySlipData.AdjustedLeaves),
                                                new XAttribute("LOPDays", _generatePaySlipData.LOPDays),
                                                new XAttribute("NoOfPresentDays", _generatePaySlipData.PaidDays),
                                                new XAttribute("FromDate", _generatePaySlipData.FromDate),
                                                new XAttribute("BankNameId", _generatePaySlipData.BankName),
                                                new XAttribute("AccountNo", _generatePaySlipData.AccountNo),
                                                new XAttribute("ExecutiveId", _generatePaySlipData.Executive.Id),
												new XAttribute("Remarks", _generatePaySlipData.Remarks)
                                        );

            headersXEle.Add(headerXEle);
            return headersXEle;
        }

        /// <summary>
        /// Serializes the payslip header into a RoomCheckIn/RoomCheckInData element whose attribute
        /// names do not describe the payslip fields they carry. HeaderFillingValues reads the same
        /// attributes back, so a change to either side of the mapping must be made on both. The
        /// attributes written as fixed zeros, blanks or the session default date carry nothing that
        /// HeaderFillingValues reads.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement roomCheckinElements = new XElement("RoomCheckIn");

            // Mapping as read back: PriceListId is the pay structure and CompanyId is Hold. Name
            // and LastName are the month and year Ids, PurposeId is the pay location, IdProofId
            // the round-off type and Children the days in the month. RoomId and RoomTypeId are the
            // NAPSA and PAYE round-off flags, and RoomRent is TempEmpPAYEPer. GuestCharge is
            // OTHoursPay, TotalAmount the OT hours, DiscPerDay gross salary and Balance paid days.
            // FinalDisc is MaxValue and FinalDiscPerDay the NAPSA percentage. Booleans go out as 0
            // or 1.
            XElement headerXEle = new XElement("RoomCheckInData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("Date", _generatePaySlipData.DateAsString),
                                        new XAttribute("BranchId", _generatePaySlipData.Branch.Id),
                                        new XAttribute("ExecutiveId", _generatePaySlipData.Executive.Id),
                                        new XAttribute("PriceListId", _generatePaySlipData.PayStructure.Id),
                                        new XAttribute("CompanyId", Convert.ToInt32(_generatePaySlipData.Hold)),
                                        new XAttribute("AgentId", _generatePaySlipData.EmployeeName.Id),
                                        new XAttribute("Name", _generatePaySlipData.Month.Id),
                                        new XAttribute("LastName", _generatePaySlipData.Year.Id),
                                        new XAttribute("Age", string.Empty),
                                        new XAttribute("GenderId", 0),
                                        new XAttribute("Address1", string.Empty),
                                        new XAttribute("Address2", string.Empty),
                                        new XAttribute("City", string.Empty),
                                        new XAttribute("Pin", string.Empty),
                                        new XAttribute("Phone", string.Empty),
                                        new XAttribute("Mobile", string.Empty),
                                        new XAttribute("Email", string.Empty),
                                        new XAttribute("ComingFrom", string.Empty),
                                          new XAttribute("PurposeId", _generatePaySlipData.PayLocation.Id),
                                        new XAttribute("IdProofId", _generatePaySlipData.RoundoffType.Id),
                                        new XAttribute("IdProofPath", 0),
                                        new XAttribute("Gents", 0),
                                        new XAttribute("Ladies", 0),
                                        new XAttribute("Children", _generatePaySlipData.TotalNoofDaysInaMonth),
                                        new XAttribute("TotalNumbers", 0),
                                        new XAttribute("CheckInDate", LoginUserSession._defaultDate),
                                        new XAttribute("CheckInTime", string.Empty),
                                        new XAttribute("Days", 0),
                                        new XAttribute("RoomId", _generatePaySlipData.RequiredRoundOffForNAPSA),
                                        new XAttribute("RoomTypeId", _generatePaySlipData.RequiredRoundOffForPAYE),
                                        new XAttribute("SingleOccupancy", 0),
                                        new XAttribute("RoomRent", _generatePaySlipData.TempEmpPAYEPer),
                                        new XAttribute("DiscRate", _generatePaySlipData.NetEarnings),
                                        new XAttribute("Disc", _generatePaySlipData.NetDeductions),
                                        new XAttribute("GuestCharge", _generatePaySlipData.OTHoursPay),
                                        new XAttribute("TotalAmount", _generatePaySlipData.OTHours),
                                        new XAttribute("AdvanceAccountId", _generatePaySlipData.AdvanceAccount.Id),
                                        new XAttribute("AdvancePaid", _generatePaySlipData.FinalSalary),
                                        new XAttribute("Balance", _generatePaySlipData.PaidDays),
                                        new XAttribute("ReservationNo", Convert.ToInt32(_generatePaySlipData.ExclusiveAttendence)),
                                        new XAttribute("Remarks", _generatePaySlipData.Remarks),
                                        new XAttribute("TaxClassId", Convert.ToInt32(_generatePaySlipData.Import)),
                                        new XAttribute("VATRate", _generatePaySlipData.NetSalary),
                                        new XAttribute("VAT", decimal.Zero),
                                        new XAttribute("STRate", _generatePaySlipData.EmplrEarnings),
                                        new XAttribute("ST", _generatePaySlipData.EmpEarnings),
                                        new XAttribute("EffectiveCheckInDate", LoginUserSession._defaultDate),
                                        new XAttribute("EffectiveCheckInTime", string.Empty),
                                        new XAttribute("RoomRentPerDay", _generatePaySlipData.CTC),
                                        new XAttribute("DiscPerDay", _generatePaySlipData.GrossSalary),
                                         new XAttribute("VATPerDay", _generatePaySlipData.LoanAmountPerMonth),
                                         new XAttribute("STPerDay", _generatePaySlipData.AdvanceAmountPerMonth),
                                         new XAttribute("GuestChargePerDay", _generatePaySlipData.Roundoff),
                                         new XAttribute("TotalAmountPerDay", _generatePaySlipData.Leaves),
                                          new XAttribute("LuxuryTaxRate", _generatePaySlipData.AdjustedLeaves),
                                        new XAttribute("LuxuryTaxPerDay", _generatePaySlipData.LOPDays),
                                        new XAttribute("LuxuryTax", _generatePaySlipData.WorkingDays),
                                        new XAttribute("FinalDiscRate", _generatePaySlipData.TotalEarnings),
                                        new XAttribute("FinalDisc", _generatePaySlipData.MaxValue),
                                        new XAttribute("FinalDiscPerDay", _generatePaySlipData.NAPSAPercentage),
                                         new XAttribute("RNo", 1),
                                         new XAttribute("EffectiveDays", decimal.Zero)
                                        );

            // Computed totals are written here but not read back by HeaderFillingValues. These
            // include NetSalary (VATRate), CTC (RoomRentPerDay), NetEarnings (DiscRate),
            // NetDeductions (Disc) and the loan and advance instalments (VATPerDay, STPerDay).
            roomCheckinElements.Add(headerXEle);

            return roomCheckinElements;
        }

        /// <summary>
        /// Builds the voucher-style Header/HeaderData element. FillingValuesForServer routes an
        /// element named Header to HeaderFillingValuesForPayrollAdvance, which reads AccountId as
        /// the advance account, VATAccountId as AdvAccount, RoundoffAccountId as the round-off
        /// type, ProjectId as the pay location and PriceListId as the pay structure. The attributes
        /// fixed at zero, blank or the session default date carry no payslip data.
        /// </summary>
        public XElement GetHeaderDataXElementForGeneratePayslip()
        {
            XElement headerXEles = new XElement("Header");

            // DueDate and LRDate take today's date at build time in yyyy-MM-dd form. The
            // AdvanceAccount, ContraAccount, AdvAccount, RoundoffType, Executive, PayLocation and
            // PayStructure selections must all be non-null, because their Ids are read directly.
            XElement headerXEle = new XElement("HeaderData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("Date", _generatePaySlipData.DateAsString),
                                         new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("BranchId", _generatePaySlipData.Branch.Id),
                                        new XAttribute("LocationId", 0),
                                        new XAttribute("AccountId", _generatePaySlipData.AdvanceAccount.Id),
                                        new XAttribute("ContraAccountId",_generatePaySlipData.ContraAccount.Id ),
                                        new XAttribute("VATAccountId", _generatePaySlipData.AdvAccount.Id),
                                        new XAttribute("RoundoffAccountId", _generatePaySlipData.RoundoffType.Id),
                                         new XAttribute("VoucherTypeId", 0),
                                        new XAttribute("ExecutiveId", _generatePaySlipData.Executive.Id),
                                        new XAttribute("DepartmentId", 0),
                                        new XAttribute("DivisionId", 0),
                                        new XAttribute("ProjectId", _generatePaySlipData.PayLocation.Id),
                                        new XAttribute("ProfitCentreId", 0),
                                        new XAttribute("CostCentreId", 0),
                                        new XAttribute("WarehouseId", 0),
                                        new XAttribute("AreaId", 0),
                                        new XAttribute("BeatId", 0),
                                        new XAttribute("RouteId", 0),
                                        new XAttribute("TaxTypeId", 0),
                                        new XAttribute("PriceListId", _generatePaySlipData.PayStructure.Id),
                                        new XAttribute("AgentId",0),
                                        new XAttribute("TransporterId", 0),
                                        new XAttribute("OrderVNoId", 0),
                                        new XAttribute("MRVNoId", 0),
                                        new XAttribute("RefBillNo", string.Empty),
                                        new XAttribute("RefBillDate", LoginUserSession._defaultDate),
                                        new XAttribute("LRNo", string.Empty),
                                        new XAttribute("LRDate",DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("Remarks", _generatePaySlipData.Remarks),
                                        new XAttribute("CSTAccountId", 0),
                                        new XAttribute("TaxClassId", 0),
                                        new XAttribute("ServiceTaxAccountId", 0),
                                        new XAttribute("BEDAccountId", 0),
                                        new XAttribute("EdCessAccountId", 0),
                                        new XAttribute("SHEdCessAccountId", 0),
                                        new XAttribute("Broker", string.Empty),
                                        new XAttribute("Waybill", string.Empty),
                                        new XAttribute("Vehicle", string.Empty),
                                        new XAttribute("Driver", string.Empty),
                                        new XAttribute("CurrencyId",0),
                                        new XAttribute("ExchangeRateTypeId", 0),
                                        new XAttribute("ExchangeRate", decimal.Zero),
                                        new XAttribute("BinId", 0),
                                        new XAttribute("BRSStatus", string.Empty),
                                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                        );

            headerXEles.Add(headerXEle);
            return headerXEles;
        }

        /// <summary>
        /// Writes one FinanceReceiptsData row per earnings-grid row, numbered 1, 2, 3 and so on in
        /// grid order. AgreementTransId 0 lets BodyFillingValues send the row back to the earnings
        /// grid. FinanceTypeId carries the pay component, HirerNameId the OT flag, PrincipalAmount
        /// the Amount and AmountPaid the Earnings.
        /// </summary>
        public XElement GetCheckOUTDataXElementForEarnings()
        {
            XElement checkInXEle = new XElement("FinanceReceipts");
            int rno = 0;
            foreach (var recs in _payStructureComponentsDataSource)
            {
                rno++;
                XElement math1 = new XElement("FinanceReceiptsData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                                     new XAttribute("RNo", rno), new XAttribute("AgreementNo", string.Empty),
                                                     new XAttribute("FinanceTypeId", recs.PayComponent.Id), new XAttribute("HirerNameId", recs.IsOverTimeAttendance),
                                                     new XAttribute("InstallmentNo", 0), new XAttribute("InstallmentDate", string.Empty),
                                                     new XAttribute("InstallmentAmount", 0), new XAttribute("PrincipalAmount", recs.Amount),
                                                     new XAttribute("InterestAmount", decimal.Zero), new XAttribute("AmountPaid", recs.Earnings),
                                                     new XAttribute("PaymentAccountId", 0), new XAttribute("PrincipalPaid", decimal.Zero),
                                                     new XAttribute("InterestPaid", decimal.Zero), new XAttribute("InstrumentNo", string.Empty),
                                                     new XAttribute("InstrumentDate", LoginUserSession._defaultDate), new XAttribute("InstrumentDetails", 1),
                                                     new XAttribute("AgreementTransId", 0), new XAttribute("PenaltiesAndCharges", decimal.Zero),
                                                     new XAttribute("LineInfo", string.Empty));
                checkInXEle.Add(math1);

            }

            return checkInXEle;
        }

        /// <summary>
        /// Same row layout for the deductions grid, with AgreementTransId 1. InstallmentNo carries
        /// IsNAPSA, PaymentAccountId carries IsPAYE, PrincipalPaid the DeductionAmount and
        /// InterestPaid the DeductionEntitlement. The flags matter on reload because
        /// DeductionsPAYEBody and GetPAYEData find the PAYE row by IsPAYE equal to 1.
        /// </summary>
        public XElement GetCheckOUTDataXElementForDeductions()
        {
            XElement checkInXEle = new XElement("FinanceReceipts");
            int rno = 0;
            foreach (var recs in _generatePaySilpDeductionsDataSource)
            {
                string refName = string.Empty;
                // A row whose component Id is 0 has no master to look up later, so its display
                // name travels in LineInfo and BodyFillingValues restores it from there. Rows with
                // a real component send LineInfo empty.
                if (recs.DeductionPayComponent.Id == 0)
                    refName = recs.DeductionPayComponent.Name;
                rno++;
                XElement math1 = new XElement("FinanceReceiptsData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                                     new XAttribute("RNo", rno), new XAttribute("AgreementNo", string.Empty),
                                                     new XAttribute("FinanceTypeId", recs.DeductionPayComponent.Id), new XAttribute("HirerNameId", 0),
                                                     new XAttribute("InstallmentNo", recs.IsNAPSA), new XAttribute("InstallmentDate", string.Empty),
                                                     new XAttribute("InstallmentAmount", decimal.Zero), new XAttribute("PrincipalAmount", decimal.Zero),
                                                     new XAttribute("InterestAmount", decimal.Zero), new XAttribute("AmountPaid", decimal.Zero),
                                                     new XAttribute("PaymentAccountId", recs.IsPAYE), new XAttribute("PrincipalPaid", recs.DeductionAmount),
                                                     new XAttribute("InterestPaid", recs.DeductionEntitlement), new XAttribute("InstrumentNo", string.Empty),
                                                     new XAttribute("InstrumentDate", LoginUserSession._defaultDate), new XAttribute("InstrumentDetails", 1),
                                                     new XAttribute("AgreementTransId", 1), new XAttribute("PenaltiesAndCharges", decimal.Zero),
                                                     new XAttribute("LineInfo", refName));
                checkInXEle.Add(math1);

            }

            return checkInXEle;
        }

        /// <summary>
        /// Same layout for the Emplr grid, with AgreementTransId 2. PrincipalAmount is
        /// EmplrEntitlement and AmountPaid is EmplrEarnings.
        /// </summary>
        public XElement GetEmplrEarningsDataXElement()
        {
            XElement checkInXEle = new XElement("FinanceReceipts");
            int rno = 0;
            foreach (var recs in _emplrPayStructureComponentsDataSource)
            {
                rno++;
                XElement math1 = new XElement("FinanceReceiptsData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                                     new XAttribute("RNo", rno), new XAttribute("AgreementNo", string.Empty),
                                                     new XAttribute("FinanceTypeId", recs.EmplrPayComponent.Id), new XAttribute("HirerNameId", recs.IsOverTimeAttendance),
                                                     new XAttribute("InstallmentNo", 0), new XAttribute("InstallmentDate", string.Empty),
                                                     new XAttribute("InstallmentAmount", decimal.Zero), new XAttribute("PrincipalAmount", recs.EmplrEntitlement),
                                                     new XAttribute("InterestAmount", decimal.Zero), new XAttribute("AmountPaid", recs.EmplrEarnings),
                                                     new XAttribute("PaymentAccountId", 0), new XAttribute("PrincipalPaid", decimal.Zero),
                                                     new XAttribute("InterestPaid", decimal.Zero), new XAttribute("InstrumentNo", string.Empty),
                                                     new XAttribute("InstrumentDate", LoginUserSession._defaultDate), new XAttribute("InstrumentDetails", 1),
                                                     new XAttribute("AgreementTransId", 2), new XAttribute("PenaltiesAndCharges", decimal.Zero),
                                                     new XAttribute("LineInfo", string.Empty));
                checkInXEle.Add(math1);

            }

            return checkInXEle;
        }

        /// <summary>
        /// Same layout for the Emp grid, with AgreementTransId 3. PrincipalAmount is EmpEntitlement
        /// and AmountPaid is EmpEarnings.
        /// </summary>
        public XElement GetEmpEarningsDataXElement()
        {
            XElement checkInXEle = new XElement("FinanceReceipts");
            int rno = 0;
            foreach (var recs in _empPayStructureComponentsDataSource)
            {
                rno++;
                XElement math1 = new XElement("FinanceReceiptsData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                                     new XAttribute("RNo", rno), new XAttribute("AgreementNo", string.Empty),
                                                     new XAttribute("FinanceTypeId", recs.EmpPayComponent.Id), new XAttribute("HirerNameId", recs.IsOverTimeAttendance),
                                                     new XAttribute("InstallmentNo", 0), new XAttribute("InstallmentDate", string.Empty),
                                                     new XAttribute("InstallmentAmount", decimal.Zero), new XAttribute("PrincipalAmount", recs.EmpEntitlement),
                                                     new XAttribute("InterestAmount", decimal.Zero), new XAttribute("AmountPaid", recs.EmpEarnings),
                                                     new XAttribute("PaymentAccountId", 0), new XAttribute("PrincipalPaid", decimal.Zero),
                                                     new XAttribute("InterestPaid", decimal.Zero), new XAttribute("InstrumentNo", string.Empty),
                                                     new XAttribute("InstrumentDate", LoginUserSession._defaultDate), new XAttribute("InstrumentDetails", 1),
                                                     new XAttribute("AgreementTransId", 3), new XAttribute("PenaltiesAndCharges", decimal.Zero),
                                                     new XAttribute("LineInfo", string.Empty));
                checkInXEle.Add(math1);

            }

            return checkInXEle;
        }

        /// <summary>
        /// Serializes the PAYE bands in grid order, which GetPAYEData relies on. AuctionNo is the
        /// position, BankCharges the TaxRate, PaidAmount the FromAmount and ActualPaidAmount the
        /// ToAmount. PayeBodyFillingValues reads the last three back.
        /// </summary>
        public XElement GetPAYEDataXElementRowWise()
        {
            XElement payeXEle = new XElement("Paye");
            int count = 0;
            foreach (PayStructureComponentsData recs in _payeDataSource)
            {
                count++;
                XElement payPayeEle = new XElement("PayeData",
                                          new XAttribute("MenuItemId", _menuItemId),
                                          new XAttribute("TransId", _transId),
                                          new XAttribute("AuctionNo", count),
                                          new XAttribute("ChitValue", 0),
                                          new XAttribute("Dividend", 0),
                                          new XAttribute("BidPayable", 0),
                                          new XAttribute("AuctionPenality", 0),
                                          new XAttribute("IC", 0),
                                          new XAttribute("BankCharges",recs.TaxRate),
                                          new XAttribute("TotalPenality", 0),
                                          new XAttribute("NetPayable", 0),
                                          new XAttribute("PaidAmount", recs.FromAmount),
                                          new XAttribute("ActualPaidAmount", recs.ToAmount));

                payeXEle.Add(payPayeEle);
            }

            return payeXEle;
        }

        /// <summary>
        /// Builds ledger lines for posting. For each of the four grids it collects the distinct
        /// component Ids, fetches their employee and expense accounts in one database call, and
        /// sums that grid's amount per Id. It then adds one line per Id through VoucherDataHelper;
        /// for example, two earnings rows for one component at 1000 and 500 give a single line of
        /// 1500. A component is skipped when its total is zero or either account is absent or not
        /// positive.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForAT()
        {
            XElement ledgerXele = new XElement("Ledger");
            try
            {
                // Distinct keeps one account lookup entry and one ledger line per component, even
                // when the grid holds the same component several times.
                List<long> payComponentList = _payStructureComponentsDataSource.Select(x => x.PayComponent.Id).Distinct().ToList();
                if (payComponentList != null && payComponentList.Count() > 0)
                {
                    XElement mstXele = ParseAccountsXElement(payComponentList);
                    if (mstXele != null && mstXele.Elements().Count() > 0)
                    {
                        foreach (long mstId in payComponentList)
                        {
                            decimal totalAmount = _payStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(mstId)).Sum(x => x.Earnings);
                            long employeeAccountId = 0;
                            long expensesAccountId = 0;

                            // The first MstData whose MstId equals the component is used. If that
                            // entry lacks an account attribute, the account stays 0, and the check
                            // below then suppresses the line.
                            foreach (XElement dataXele in mstXele.Elements())
                            {
                                if (dataXele.Attribute("MstId") != null && Convert.ToInt64(dataXele.Attribute("MstId").Value) == mstId)
                                {
                                    if (dataXele.Attribute("EmployeeAccountId") != null) employeeAccountId = Convert.ToInt64(dataXele.Attribute("EmployeeAccountId").Value);
                                    if (dataXele.Attribute("ExpancecAccountId") != null) expensesAccountId = Convert.ToInt64(dataXele.Attribute("ExpancecAccountId").Value);
                                    break;
                                }
                            }

                            if (totalAmount != decimal.Zero && employeeAccountId > 0 && expensesAccountId > 0)
                            {
                                VoucherDataHelper vdh = new VoucherDataHelper();
                                vdh.AddLedgerDataXElement(ledgerXele, _menuItemId, _transId, 1, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, employeeAccountId, expensesAccountId, decimal.Zero, totalAmount, string.Empty, 0, decimal.Zero, totalAmount);
                            }
                        }
                    }
                }

                // Deductions follow the same steps but sum DeductionAmount. The account lookup
                // repeats per grid, so four non-empty grids mean up to four database calls.
                payComponentList = _generatePaySilpDeductionsDataSource.Select(x => x.DeductionPayComponent.Id).Distinct().ToList();
                if (payComponentList != null && payComponentList.Count() > 0)
                {
                    XElement mstXele = ParseAccountsXElement(payComponentList);
                    if (mstXele != null && mstXele.Elements().Count() > 0)
                    {
                        foreach (long mstId in payComponentList)
                        {
                            decimal totalAmount = _generatePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(mstId)).Sum(x => x.DeductionAmount);
                            long employeeAccountId = 0;
                            long expensesAccountId = 0;

                            foreach (XElement dataXele in mstXele.Elements())
                            {
                                if (dataXele.Attribute("MstId") != null && Convert.ToInt64(dataXele.Attribute("MstId").Value) == mstId)
                                {
                                    if (dataXele.Attribute("EmployeeAccountId") != null) employeeAccountId = Convert.ToInt64(dataXele.Attribute("EmployeeAccountId").Value);
                                    if (dataXele.Attribute("ExpancecAccountId") != null) expensesAccountId = Convert.ToInt64(dataXele.Attribute("ExpancecAccountId").Value);
                                    break;
                                }
                            }

                            if (totalAmount != decimal.Zero && employeeAccountId > 0 && expensesAccountId > 0)
                            {
                                VoucherDataHelper vdh = new VoucherDataHelper();
                                vdh.AddLedgerDataXElement(ledgerXele, _menuItemId, _transId, 1, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, employeeAccountId, expensesAccountId, decimal.Zero, totalAmount, string.Empty, 0, decimal.Zero, totalAmount);
                            }
                        }
                    }
                }

                // Emplr grid, summed on EmplrEarnings.
                payComponentList = _emplrPayStructureComponentsDataSource.Select(x => x.EmplrPayComponent.Id).Distinct().ToList();
                if (payComponentList != null && payComponentList.Count() > 0)
                {
                    XElement mstXele = ParseAccountsXElement(payComponentList);
                    if (mstXele != null && mstXele.Elements().Count() > 0)
                    {
                        foreach (long mstId in payComponentList)
                        {
                            decimal totalAmount = _emplrPayStructureComponentsDataSource.Where(x => x.EmplrPayComponent.Id.Equals(mstId)).Sum(x => x.EmplrEarnings);
                            long employeeAccountId = 0;
                            long expensesAccountId = 0;

                            foreach (XElement dataXele in mstXele.Elements())
                            {
                                if (dataXele.Attribute("MstId") != null && Convert.ToInt64(dataXele.Attribute("MstId").Value) == mstId)
                                {
                                    if (dataXele.Attribute("EmployeeAccountId") != null) employeeAccountId = Convert.ToInt64(dataXele.Attribute("EmployeeAccountId").Value);
                                    if (dataXele.Attribute("ExpancecAccountId") != null) expensesAccountId = Convert.ToInt64(dataXele.Attribute("ExpancecAccountId").Value);
                                    break;
                                }
                            }

                            if (totalAmount != decimal.Zero && employeeAccountId > 0 && expensesAccountId > 0)
                            {
                                VoucherDataHelper vdh = new VoucherDataHelper();
                                vdh.AddLedgerDataXElement(ledgerXele, _menuItemId, _transId, 1, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, employeeAccountId, expensesAccountId, decimal.Zero, totalAmount, string.Empty, 0, decimal.Zero, totalAmount);
                            }
                        }
                    }
                }

                // Emp grid, summed on EmpEarnings.
                payComponentList = _empPayStructureComponentsDataSource.Select(x => x.EmpPayComponent.Id).Distinct().ToList();
                if (payComponentList != null && payComponentList.Count() > 0)
                {
                    XElement mstXele = ParseAccountsXElement(payComponentList);
                    if (mstXele != null && mstXele.Elements().Count() > 0)
                    {
                        foreach (long mstId in payComponentList)
                        {
                            decimal totalAmount = _empPayStructureComponentsDataSource.Where(x => x.EmpPayComponent.Id.Equals(mstId)).Sum(x => x.EmpEarnings);
                            long employeeAccountId = 0;
                            long expensesAccountId = 0;

                            foreach (XElement dataXele in mstXele.Elements())
                            {
                                if (dataXele.Attribute("MstId") != null && Convert.ToInt64(dataXele.Attribute("MstId").Value) == mstId)
                                {
                                    if (dataXele.Attribute("EmployeeAccountId") != null) employeeAccountId = Convert.ToInt64(dataXele.Attribute("EmployeeAccountId").Value);
                                    if (dataXele.Attribute("ExpancecAccountId") != null) expensesAccountId = Convert.ToInt64(dataXele.Attribute("ExpancecAccountId").Value);
                                    break;
                                }
                            }

                            if (totalAmount != decimal.Zero && employeeAccountId > 0 && expensesAccountId > 0)
                            {
                                VoucherDataHelper vdh = new VoucherDataHelper();
                                vdh.AddLedgerDataXElement(ledgerXele, _menuItemId, _transId, 1, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, employeeAccountId, expensesAccountId, decimal.Zero, totalAmount, string.Empty, 0, decimal.Zero, totalAmount);
                            }
                        }
                    }
                }

                // A positive monthly loan instalment adds a line between the employee's Id and
                // ContraAccount; a zero or negative amount adds nothing.
                if (_generatePaySlipData.LoanAmountPerMonth > decimal.Zero)
                {
                    VoucherDataHelper vdh = new VoucherDataHelper();
                    vdh.AddLedgerDataXElement(ledgerXele, _menuItemId, _transId, 1, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, _generatePaySlipData.EmployeeName.Id, _generatePaySlipData.ContraAccount.Id, _generatePaySlipData.LoanAmountPerMonth, decimal.Zero, string.Empty, 1, _generatePaySlipData.LoanAmountPerMonth, decimal.Zero);
                }
                // The advance instalment posts against AdvAccount in the same way. The loan call
                // passes 1 and this call passes 2 in the same argument position.
                if (_generatePaySlipData.AdvanceAmountPerMonth > decimal.Zero)
                {
                    VoucherDataHelper vdh = new VoucherDataHelper();
                    vdh.AddLedgerDataXElement(ledgerXele, _menuItemId, _transId, 1, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, _generatePaySlipData.EmployeeName.Id, _generatePaySlipData.AdvAccount.Id, _generatePaySlipData.AdvanceAmountPerMonth, decimal.Zero, string.Empty, 2, _generatePaySlipData.AdvanceAmountPerMonth, decimal.Zero);
                }
            }
            catch { }


            // Any exception during the build is caught by the empty catch above, and the caller
            // receives whatever lines had been added before the failure.
            return ledgerXele;
        }

        /// <summary>
        /// Earnings body rows, numbered from 1 in grid order, carrying the component Id, Amount and
        /// Earnings. Unlike the FinanceReceipts layout, they carry no OT flag.
        /// </summary>
        public XElement GeneratePaySlipEarningsBodyDataXele()
        {
            XElement pdXE = new XElement("EarningsBody");
            int rNo = 0;
            foreach (PayStructureComponentsData payDataList in _payStructureComponentsDataSource)
            {
                rNo = rNo + 1;
                XElement Earnings = new XElement("EarningsBodyData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rNo),
                                                    new XAttribute("PayComponentId", payDataList.PayComponent.Id),
                                                    new XAttribute("Amount", payDataList.Amount),
                                                    new XAttribute("Earning", payDataList.Earnings)
                                            );
                pdXE.Add(Earnings);
            }
            return pdXE;
        }

        /// <summary>
        /// Amount carries the DeductionEntitlement and Deduction carries the DeductionAmount
        /// actually taken.
        /// </summary>
        public XElement GeneratePaySlipDeductionsBodyDataXele()
        {
            XElement pdXE = new XElement("DeductionsBody");
            int rNo = 0;
            foreach (PayStructureComponentsData payDataList in _generatePaySilpDeductionsDataSource)
            {
                rNo = rNo + 1;
                XElement Earnings = new XElement("DeductionsBodyData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rNo),
                                                    new XAttribute("PayComponentId", payDataList.DeductionPayComponent.Id),
                                                    new XAttribute("Amount", payDataList.DeductionEntitlement),
                                                     new XAttribute("Deduction", payDataList.DeductionAmount)
                                            );
                pdXE.Add(Earnings);
            }
            return pdXE;
        }

        /// <summary>
        /// Only bills with Adjustments above zero produce a set-off row. RNo counts emitted rows
        /// only, so skipped bills leave no gaps in the numbering.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingDataXele = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (var recs in _billsAdjustmentsDataSource)
            {
                if (recs.Adjustments > 0)
                {
                    rNo++;
                    XElement recordXEle = new XElement("PendingSetoffData", new XAttribute("PendingId", recs.PendingId), new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId), new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", recs.Adjustments)
                        );
                    pendingDataXele.Add(recordXEle);
                }
            }
            return pendingDataXele;
        }

        /// <summary>
        /// A loan row qualifies only when both its monthly amount and its pending Id are positive.
        /// The set-off value is the monthly instalment.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForLoans()
        {
            XElement pendingDataXele = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (var recs in _loansDataSource)
            {
                if (recs.LoanAmountPerMonth > 0 && recs.PendingIdForLoan>0)
                {
                    rNo++;
                    XElement recordXEle = new XElement("PendingSetoffData", new XAttribute("PendingId", recs.PendingIdForLoan), new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId), new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", recs.LoanAmountPerMonth)
                        );
                    pendingDataXele.Add(recordXEle);
                }
            }
            return pendingDataXele;
        }

        /// <summary>
        /// Same filter for advances, but every emitted row carries RNo 1 because no counter is kept
        /// here.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForAdvances()
        {
            XElement pendingDataXele = new XElement("PendingSetoff");
           
            foreach (var recs in _loansDataSource)
            {
                if (recs.AdvanceAmountPerMonth > 0 && recs.PendingIdForAdvance > 0)
                {
                    XElement recordXEle = new XElement("PendingSetoffData", new XAttribute("PendingId", recs.PendingIdForAdvance), new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId), new XAttribute("RNo", 1), new XAttribute("PendingSetoffValue", recs.AdvanceAmountPerMonth) 
                        );
                    pendingDataXele.Add(recordXEle);
                }
            }
            return pendingDataXele;
        }

        /// <summary>
        /// Writes rows only for OT entries with hours above zero, numbered in the Age attribute.
        /// MemberId holds the component, InterestRate the hours, Interest the OTHoursPay and
        /// TotalAmount the OTAmount, and OTFillingValues reads these back. FinanceDate and
        /// FinanceDueDate take today's date at build time.
        /// </summary>
        public XElement GetOTDataXElement()

        {
            XElement otDataXele = new XElement("OT");
            int rNo = 0;
            foreach (var recs in _OTPayComponentsDataSource)
            {
                if (recs.OTHours > 0)
                {
                    rNo++;
                    XElement recordXEle = new XElement("OTData", new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("AgreementNo", string.Empty),
                        new XAttribute("MemberId", recs.PayComponent.Id),
                        new XAttribute("Age", rNo), new XAttribute("Father", string.Empty),
                        new XAttribute("BusinessType", string.Empty),
                        new XAttribute("TotalAmount",recs.OTAmount ),
                        new XAttribute("InterestRate", recs.OTHours),
                        new XAttribute("Interest", recs.OTHoursPay),
                        new XAttribute("FinanceAccountId", 1),
                        new XAttribute("FinanceDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("TotalInterest", decimal.Zero),
                         new XAttribute("FinanceDueDate", DateTime.Now.ToString("yyyy-MM-dd")));
                    otDataXele.Add(recordXEle);
                }
            }
            return otDataXele;
        }

        /// <summary>
        /// Uses the same filter and numbering as GetPendingSetoffDataXElement, so the PendingSetoff
        /// and BillsAdjusment rows from one save line up by RNo. AmountAdjust repeats the
        /// adjustment and is the attribute BillsAdjustmentFillingValues reads.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement billsAdjustmentDataXele = new XElement("BillsAdjusment");
            int rNo = 0;
            foreach (var recs in _billsAdjustmentsDataSource)
            {
                if(recs.Adjustments > 0)
               {
                rNo++;
                XElement recordXEle = new XElement("BillsAdjusmentData", new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId",_transId), new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", recs.Adjustments), new XAttribute("PendingId", recs.PendingId),
                    new XAttribute("Date", recs.Date), new XAttribute("VoucherNo", recs.VoucherNo), new XAttribute("AgainstTransId", recs.AgainstTransId),
                    new XAttribute("PendingRaised", recs.PendingRaised),
                    new XAttribute("Balance", recs.Balance), new XAttribute("AmountAdjust", recs.Adjustments), new XAttribute("TabId", 0));
                billsAdjustmentDataXele.Add(recordXEle);
                }
            }
            return billsAdjustmentDataXele;
        }

        /// <summary>
        /// Skips rows whose leave type Id is not positive. BillNo is the month Id, while BillValue
        /// comes from the year of the payslip Date rather than from the Year selection.
        /// LeavesAdjustmentFillingValues reads back only PaidAmount, as LeavesTaken, and
        /// AgainstTransId2, as the leave type.
        /// </summary>
        public XElement GetLeavesAdjustmentDataXElement()
        {
            XElement leavesAdjustmentDataXele = new XElement("LeavesAdjusment");
            int rNo = 0;
            foreach (var recs in _leavesAdjustmentsDataSource)
            {
                if (recs.LeavesType.Id > 0)
                {
                    rNo++;
                    XElement recordXEle = new XElement("LeavesAdjusmentData", new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId), new XAttribute("BillNo", _generatePaySlipData.Month.Id), new XAttribute("BillValue", _generatePaySlipData.Date.Year), new XAttribute("PaidAmount", recs.LeavesTaken), new XAttribute("RNo", rNo), new XAttribute("AgainstTransId1", _generatePaySlipData.EmployeeName.Id),
                        new XAttribute("AgainstTransId2", recs.LeavesType.Id)
                        );
                    leavesAdjustmentDataXele.Add(recordXEle);
                }
            }
            return leavesAdjustmentDataXele;
        }

        /// <summary>
        /// Alternative leave layout: one row per adjustment with no filter, and the leave type in
        /// MemberId. Every other attribute is a fixed placeholder, including constant FinanceDate
        /// and FinanceDueDate values.
        /// </summary>
        public XElement GetLeavesAdjustmentDataXElementNew()
        {
            XElement leavesAdjustmentDataXele = new XElement("LeavesAdjusment");
            int rNo = 0;
            foreach (var recs in _leavesAdjustmentsDataSource)
            {
                rNo++;
                XElement recordXEle = new XElement("LeavesAdjusmentData", new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId), new XAttribute("AgreementNo", string.Empty), new XAttribute("MemberId", recs.LeavesType.Id), new XAttribute("Age", 0), new XAttribute("Father", string.Empty),
                       new XAttribute("BusinessType", string.Empty), new XAttribute("TotalAmount", decimal.Zero), new XAttribute("InterestRate",decimal.Zero),
                        new XAttribute("Interest", decimal.Zero), new XAttribute("FinanceAccountId",0), new XAttribute("FinanceDate", "1800-01-01"),
                        new XAttribute("FinanceDueDate", "1800-01-01")
                        );
                leavesAdjustmentDataXele.Add(recordXEle);
            }
            return leavesAdjustmentDataXele;
        }

        /// <summary>
        /// Request element for the selected employee, month and year. The menu item id comes from
        /// the argument rather than from _menuItemId.
        /// </summary>
        public XElement GetPandingAmountOfSelectedMonth(int menuitemId)

        {
            XElement header = new XElement("pendingAmount");

            XElement header1 = new XElement("pendingAmountData", new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id),
                                                                 new XAttribute("MonthId", _generatePaySlipData.Month.Id),
                                                                 new XAttribute("MenuItemId", menuitemId),
                                                                 new XAttribute("Year", _generatePaySlipData.Year.Id));
            header.Add(header1);
            return header;
        }

        /// <summary>
        /// Request element for loss-of-pay days. LopDays carries LeaveType.LossOfPay, and two
        /// Options children carry the yearly-leave and leave-transaction menu item ids, in that
        /// order.
        /// </summary>
        public XElement GetXElementLOPDaysOfSelectedMonth()
        {
            XElement lopData = new XElement("LopData", new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id),
                new XAttribute("MonthId", _generatePaySlipData.Month.Id),
                new XAttribute("LopDays", LeaveType.LossOfPay),
                new XAttribute("Year", _generatePaySlipData.Year.Id));

            XElement options = new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.YEARLYLEAVES)));
            XElement optionsvalue = new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LEAVETRANSACTION)));

            lopData.Add(options, optionsvalue);
            return lopData;
        }

        /// <summary>
        /// Sends one MstData per positive Id and returns the database result as a raw XML string. A
        /// list holding no positive Ids still sends an empty Mst element.
        /// </summary>
        public string GetEmployeeAndExpencesAccountBasedOnPayComponentId(List<long> list)
        {
            string result = string.Empty;
            XElement partyXEle = new XElement("Mst");
            foreach (long id in list)
            {
                if (id > 0)
                {
                    XElement prtyXEle = new XElement("MstData", new XAttribute("MstId", id));
                    partyXEle.Add(prtyXEle);
                }
            }

            // The string is returned unparsed; ParseAccountsXElement is what turns it into an
            // element.
            result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGet.ToString(), partyXEle, TransType.PayComponentAccounts.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            // An empty string returned here makes the ledger builder skip that grid's lines.
            return string.Empty;
        }

        /// <summary>
        /// Returns null for an empty result so the ledger builder can skip that grid. A non-empty
        /// result that is not well-formed XML makes XElement.Parse throw, and the ledger builder's
        /// catch absorbs that.
        /// </summary>
        private XElement ParseAccountsXElement(List<long> list)
        {
            string result = GetEmployeeAndExpencesAccountBasedOnPayComponentId(list);
            if (string.IsNullOrEmpty(result))
                return null;
            return XElement.Parse(result);
        }

        /// <summary>
        /// Empties the earnings, deductions, Emplr, Emp and OT grids. It leaves the PAYE bands,
        /// adjustments, loans, the dummy lookup and both footer rows untouched, so the footers keep
        /// their old totals until an Update method runs.
        /// </summary>
        public void ClearBody()
        {
            _generatePaySilpDeductionsDataSource.Clear();
            _payStructureComponentsDataSource.Clear();
            _emplrPayStructureComponentsDataSource.Clear();
            _empPayStructureComponentsDataSource.Clear();
            _OTPayComponentsDataSource.Clear();
        }

        /// <summary>
        /// Resets the loan and advance summary figures, the remarks and the voucher series and
        /// number on the payslip data only. Grids and footers are not affected.
        /// </summary>
        public void ClearingTextFields()
        {
            _generatePaySlipData.TotalLoanAmount = 0;
            _generatePaySlipData.PaidLoanAmount = 0;
            _generatePaySlipData.RemainLoanAmount = 0;
            _generatePaySlipData.TotalAdvanceAmount = 0;
            _generatePaySlipData.PaidAdvanceAmount = 0;
            _generatePaySlipData.RemainAdvanceAmount = 0;
            _generatePaySlipData.Remarks = string.Empty;
            _generatePaySlipData.VoucherSeries = string.Empty;
            _generatePaySlipData.VoucherNo = 0;
        }
        /// <summary>
        /// Fetches the payroll settings. PayRollSettings content adds the NAPSA and PAYE deduction
        /// rows, and PayRollSettingsBody content loads the PAYE tax bands. Because the NAPSA and
        /// PAYE rows are computed from _footerData.Earnings, UpdateFooterData must already have run
        /// for the current earnings grid, as EmployeeBodyFilling arranges. An empty result changes
        /// nothing.
        /// </summary>
        public void GetNAPSAandPAYEData()
        {

            XElement partyXEle = new XElement("Data");
            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGetEmployeePayRollSettingDetails.ToString(), partyXEle, TransType.Form.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement dataXEle = XElement.Parse(result);
                // The expected nesting is root, then status element, then header element, then the
                // content elements; content found at any other depth is ignored.
                foreach (XElement statusXEle in dataXEle.Elements())
                {
                    foreach (XElement header in statusXEle.Elements())
                    {
                        foreach (XElement content in header.Elements())
                        {
                            if (content.Name.ToString().Equals("PayRollSettings"))
                            {
                                PayRollSettingDataFillingProcess(content);
                            }
                            else if (content.Name.ToString().Equals("PayRollSettingsBody"))
                            {
                                // The bands are replaced wholesale and then the deductions footer
                                // is refreshed.
                                PayRollSettingPAYEDeductionsBodyDataFillingProcess(content);
                                UpdateFooterDataForDeductions();
                                _generatePaySlipData.OTHours = _generatePaySlipData.OTHours;
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Only elements that carry both component-Id attributes are used. The NAPSA row comes
        /// first because DeductionsNAPSBodyFilling loads NAPSAPercentage, MaxValue and the
        /// round-off flags that the PAYE base calculation reads. If the NAPSA Id is 0, the PAYE row
        /// uses whatever values those fields already held.
        /// </summary>
        private void PayRollSettingDataFillingProcess(XElement dataXEle)
        {
            foreach (XElement payXEle in dataXEle.Elements())
            {
                if (payXEle.Attribute("NAPSAPayComponentId") != null && payXEle.Attribute("PAYEPayComponentId") != null)
                {
                    if (Convert.ToInt64(payXEle.Attribute("NAPSAPayComponentId").Value) > 0)
                    { 
                        DeductionsNAPSBodyFilling(payXEle);
                        UpdateFooterDataForDeductions();
                    }
                     if (Convert.ToInt64(payXEle.Attribute("PAYEPayComponentId").Value) > 0)
                    {
                        DeductionsPAYEBodyFilling(payXEle);
                    }
                }
            }

        }

        /// <summary>
        /// Adds the NAPSA deduction row and stores the NAPSA settings on the payslip data. The
        /// amount excludes OT pay: (Earnings − OTHours × OTHoursPay) × NAPSAPercentage / 100. With
        /// Earnings 5000, 10 OT hours at 20 and 5 percent, that gives 4800 × 0.05 = 240. An absent
        /// attribute leaves its previous setting in place.
        /// </summary>
        private void DeductionsNAPSBodyFilling(XElement payXEle)
        {
            PayStructureComponentsData data = new PayStructureComponentsData(this);
            if (payXEle.Attribute("NAPSAPayComponentId") != null)
                data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("NAPSAPayComponentId").Value, PayComponentList);
            if (payXEle.Attribute("NAPSAPercentage") != null)
                _generatePaySlipData.NAPSAPercentage = Convert.ToDecimal(payXEle.Attribute("NAPSAPercentage").Value);

            if (payXEle.Attribute("MaxValue") != null)
                _generatePaySlipData.MaxValue = Convert.ToDecimal(payXEle.Attribute("MaxValue").Value);

            if (payXEle.Attribute("TempEmpPAYEPer") != null)
                _generatePaySlipData.TempEmpPAYEPer = Convert.ToDecimal(payXEle.Attribute("TempEmpPAYEPer").Value);
            if (payXEle.Attribute("RequiredRoundOffForNAPSA") != null)
                _generatePaySlipData.RequiredRoundOffForNAPSA = Convert.ToInt32(payXEle.Attribute("RequiredRoundOffForNAPSA").Value);
            if (payXEle.Attribute("RequiredRoundOffForPAYE") != null)
                _generatePaySlipData.RequiredRoundOffForPAYE = Convert.ToInt32(payXEle.Attribute("RequiredRoundOffForPAYE").Value);
            // IsNAPSA 1 is what marks this row. It is saved in InstallmentNo and restored from
            // there on reload.
            data.IsNAPSA = 1;
            
            data.DeductionAmount = (_footerData.Earnings - (_generatePaySlipData.OTHours * _generatePaySlipData.OTHoursPay)) * (_generatePaySlipData.NAPSAPercentage / 100);
            // Flag value 1 rounds to a whole number using Math.Round's default to-even rule, so
            // 240.5 becomes 240 and 241.5 becomes 242.
            if (_generatePaySlipData.RequiredRoundOffForNAPSA ==1)
                data.DeductionAmount = Math.Round(data.DeductionAmount);

            _generatePaySilpDeductionsDataSource.Add(data);
            
        }
        /// <summary>
        /// Adds the PAYE row holding the taxable base, not the tax. It recomputes the NAPSA amount
        /// as above; the base is Earnings minus that amount when the amount is below MaxValue,
        /// otherwise Earnings minus MaxValue. With Earnings 5000 and a MaxValue of 1000, a NAPSA
        /// amount of 240 gives a base of 4760, and 1200 gives 4000. GetPAYEData later turns the
        /// base into tax.
        /// </summary>
        private void DeductionsPAYEBodyFilling(XElement payXEle)
        {
            PayStructureComponentsData data = new PayStructureComponentsData(this);
            if (payXEle.Attribute("PAYEPayComponentId") != null)
                data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PAYEPayComponentId").Value, PayComponentList);
            decimal data1 = (_footerData.Earnings - _generatePaySlipData.OTHoursPay * _generatePaySlipData.OTHours) * (_generatePaySlipData.NAPSAPercentage / 100);
            if(_generatePaySlipData.RequiredRoundOffForNAPSA ==1)
                data1 = Math.Round(data1);
            if (data1 < _generatePaySlipData.MaxValue)
            {
                data.DeductionAmount = _footerData.Earnings  - data1;
            }
            else
            {
                data.DeductionAmount = _footerData.Earnings - _generatePaySlipData.MaxValue;
            }
            data.IsPAYE = 1;
            _generatePaySilpDeductionsDataSource.Add(data);
        }

        /// <summary>
        /// Replaces the band list. A band is kept only when it has FromAmount, ToAmount and
        /// TaxRate; an incomplete band is left out and the remaining bands keep their relative
        /// order.
        /// </summary>
        private void PayRollSettingPAYEDeductionsBodyDataFillingProcess(XElement dataXEle)
        {
            _payeDataSource.Clear();
            foreach (XElement content in dataXEle.Elements())
            {
                if (content.Attribute("FromAmount") != null && content.Attribute("ToAmount") != null && content.Attribute("TaxRate") != null)
                {
                    PayStructureComponentsData payStructureData = new PayStructureComponentsData(this);
                    payStructureData.FromAmount = Convert.ToDecimal(content.Attribute("FromAmount").Value);
                    payStructureData.ToAmount = Convert.ToDecimal(content.Attribute("ToAmount").Value);
                    payStructureData.TaxRate = Convert.ToDecimal(content.Attribute("TaxRate").Value);
                    _payeDataSource.Add(payStructureData);
                }

            }
        }

        /// <summary>
        /// Returns the integer the database reports for a component and menu item. It returns 0
        /// when either Id is not positive or the result is empty, and a non-numeric result makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public int GetComponentTypeEarningorDeduction(long mstId, int menuItemId)

        {
            int componenttype = 0;
            XElement partyXEle = new XElement("Mst");
            if (mstId > 0 && menuItemId > 0)
            {
                XElement prtyXEle = new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("MenuItemId", menuItemId));
                partyXEle.Add(prtyXEle);
                string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGet.ToString(), partyXEle, TransType.Report.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    componenttype = Convert.ToInt32(result);
                }
            }
            return componenttype;
        }

        /// <summary>
        /// Same pattern against the employee-type procedure. GetPAYEData taxes EmployeeType 1
        /// through the bands and every other value at the flat TempEmpPAYEPer rate.
        /// </summary>
        public int GetEmployeeType(long mstId, int menuItemId)

        {
            int componenttype = 0;
            XElement partyXEle = new XElement("Mst");
            if (mstId > 0 && menuItemId > 0)
            {
                XElement prtyXEle = new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("MenuItemId", menuItemId));
                partyXEle.Add(prtyXEle);
                string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGetEmployeeType.ToString(), partyXEle, TransType.EmployeeType.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    componenttype = Convert.ToInt32(result);
                }
            }
            return componenttype;
        }

        /// <summary>
        /// Replaces the first PAYE row's base with the tax. For EmployeeType 1 it walks the bands
        /// in list order, so bands are expected in ascending order. Each band that does not contain
        /// the base is charged in full, and the band containing it is charged from its FromAmount
        /// up to the base, after which the loop stops. With a base of 4760 and bands 0–3000 at 0%,
        /// 3000–4000 at 20% and 4000–6000 at 30%, the tax is 0 + 200 + 228 = 428.
        /// </summary>
        private void GetPAYEData()
        {
            if (_generatePaySilpDeductionsDataSource.Count() > 0)
            {
                List<PayStructureComponentsData> payStructureData = _generatePaySilpDeductionsDataSource.Where(x => x.IsPAYE.Equals(1)).ToList();
                if (payStructureData != null && payStructureData.Count() > 0)
                {
                    decimal payeAmount;
                    payeAmount = 0;
                    if (_generatePaySlipData.EmployeeType == 1)
                    {
                        foreach (PayStructureComponentsData data in _payeDataSource)
                        {
                            // Both ends are inclusive, so a base equal to a band's ToAmount is
                            // taxed within that band and the loop stops there. A base above every
                            // band leaves all bands charged in full.
                            if (data.FromAmount <= payStructureData[0].DeductionAmount && data.ToAmount >= payStructureData[0].DeductionAmount)
                            {
                                payeAmount = ((payStructureData[0].DeductionAmount - data.FromAmount) * (data.TaxRate / 100)) + payeAmount;
                                break;
                            }
                            else
                            {
                                payeAmount = ((data.ToAmount - data.FromAmount) * (data.TaxRate / 100)) + payeAmount;
                            }
                        }
                    }
                    else
                    {
                        // For example, a base of 4760 with TempEmpPAYEPer 10 gives 476.
                        payeAmount = payStructureData[0].DeductionAmount * (_generatePaySlipData.TempEmpPAYEPer/100);
                    }
                    if (_generatePaySlipData.RequiredRoundOffForPAYE == 1)
                        payeAmount = Math.Round(payeAmount);
                    // Only the first row flagged IsPAYE is updated. The method expects that row to
                    // hold a freshly computed base, which DeductionsPAYEBody arranges before
                    // calling it.
                    payStructureData[0].DeductionAmount = payeAmount;
                }
            }
        }

        /// <summary>
        /// Recalculates the PAYE row from the current footer earnings. It resets the row's
        /// DeductionAmount to the taxable base exactly as DeductionsPAYEBodyFilling does, then
        /// calls GetPAYEData, and it does nothing when no row has IsPAYE 1. Run UpdateFooterData
        /// first so Earnings is current, and UpdateFooterDataForDeductions afterwards, since this
        /// method does not refresh footers.
        /// </summary>
        public void DeductionsPAYEBody()
        {
            List<PayStructureComponentsData> payStructureData = _generatePaySilpDeductionsDataSource.Where(x => x.IsPAYE.Equals(1)).ToList();
            if (payStructureData != null && payStructureData.Count() > 0)
            {
               decimal  data = (_footerData.Earnings - _generatePaySlipData.OTHoursPay * _generatePaySlipData.OTHours) * (_generatePaySlipData.NAPSAPercentage / 100);
                if (_generatePaySlipData.RequiredRoundOffForNAPSA == 1)
                    data = Math.Round(data);
                if (data < _generatePaySlipData.MaxValue)
                {
                    payStructureData[0].DeductionAmount = _footerData.Earnings  - data ;
                }
                else
                {
                    payStructureData[0].DeductionAmount = _footerData.Earnings - _generatePaySlipData.MaxValue;
                }
                GetPAYEData();
            }
        }
        
        /// <summary>
        /// Entry point for loading a saved voucher; it forwards its arguments unchanged to
        /// FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks the children of each top-level element and dispatches on element name. RoomCheckIn
        /// and Header are applied only when requiredClear is true, so a body-only reload keeps the
        /// current header. Order in the XML matters: RoomCheckIn must come before FinanceReceipts,
        /// because the refresh after the grids load reads the GrossSalary and _editOTHours that the
        /// header sets.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement statusXEle in editedDataXEle.Elements())
            {
                XElement fromXele = new XElement("Data");
                foreach (XElement header in statusXEle.Elements())
                {
                    if (header.Name.ToString() == "RoomCheckIn")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(header, editMode);
                        }
                    }

                    if (header.Name.ToString() == "Header")
                    {
                        if ( requiredClear)
                        {
                            HeaderFillingValuesForPayrollAdvance(header, editMode);
                        }
                    }

                    else if (header.Name.ToString() == "Paye")
                    {
                        PayeBodyFillingValues(header);
                    }
                    else if (header.Name.ToString() == "FinanceReceipts")
                    {
                        // The grids are cleared only when requiredClear is true; otherwise the
                        // loaded rows are appended to those already present. The footers are then
                        // refreshed in the order that UpdateNetSalary needs.
                        BodyFillingValues(header, fromXele, requiredClear, PendingType.CreditPending, true);
                        UpdateFooterData();
                        UpdateFooterDataForDeductions();
                        UpdateNetSalary();
                        // Loan and advance instalments are not recomputed on this path, so
                        // NetSalary uses whatever LoanAmountPerMonth and AdvanceAmountPerMonth
                        // already held. OTHours takes the value parked from the saved header's
                        // TotalAmount.
                        _generatePaySlipData.OTHours = _editOTHours;
                    }
                    else if (header.Name.ToString() == "OT")
                    {
                        // OT rows are replaced rather than appended, and their totals go into
                        // _footerData.
                        OTFillingValues(header);
                        UpdateFooterInOTWindow();
                    }
                    else if(header.Name.ToString() =="PayrollAdvanceHeader")
                    {
                        PayrollAdvanceHeaderFillingValues(header, editMode);
                    }
                    else if(header.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(header);
                    }
                    else if (header.Name.ToString() == "LeavesAdjusment")
                    {
                        LeavesAdjustmentFillingValues(header);
                    }
                    else if(header.Name.ToString() == "Pending")
                    {
                        PendingFillingValues(header);
                    }
                }
            }
        }

        /// <summary>
        /// Sums the hours, OTHoursPay and OTAmount across every OT row into the shared footer
        /// object.
        /// </summary>
        private void UpdateFooterInOTWindow()
        {
            _footerData.OTHours = _OTPayComponentsDataSource.Sum(x => x.OTHours);
            _footerData.OTHoursPay= _OTPayComponentsDataSource.Sum(x => x.OTHoursPay);
            _footerData.OTAmount = _OTPayComponentsDataSource.Sum(x => x.OTAmount);
        }

        /// <summary>
        /// Each PendingData child overwrites BodyPendingId, so the last one wins, and a child
        /// without a PendingId attribute throws. GetPendingDataXElementPaySlip reuses this id
        /// instead of issuing a new one.
        /// </summary>
        private void PendingFillingValues(XElement XEle)
        {
            foreach(XElement dataXele in XEle.Elements())
            {
                _generatePaySlipData.BodyPendingId = Convert.ToInt64(dataXele.Attribute("PendingId").Value);
               
            }
        }
        /// <summary>
        /// Restores an advance-style header. Edit mode keeps the saved TransId and Date; otherwise
        /// TransId becomes 0 and Date the current time, so the loaded values seed a new
        /// transaction. ExecutiveId is restored into EmployeeName and Penality into AdvanceAmount.
        /// </summary>
        public void PayrollAdvanceHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    if (headerDataXEle.Attribute("TransId") != null) _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    if (headerDataXEle.Attribute("Date") != null) _generatePaySlipData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _generatePaySlipData.Date = DateTime.Now;
                }

                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    CommonMstData _advanceAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    _generatePaySlipData.Branch = lh.ValidateWithGivenIdAndList(_advanceAccount, BranchList);
                }
                
                if (headerDataXEle.Attribute("AdvanceAccountId") != null)
                {
                    CommonMstData _advanceAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AdvanceAccountId").Value);
                    _generatePaySlipData.AdvanceAccount = lh.ValidateWithGivenIdAndList(_advanceAccount, AdvanceAccountList);
                }
               
                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    CommonMstData _executive = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value);
                    _generatePaySlipData.EmployeeName = lh.ValidateWithGivenIdAndList(_executive, EmployeeList);
                }

                if (headerDataXEle.Attribute("Penality") != null) _generatePaySlipData.AdvanceAmount = Convert.ToDecimal(headerDataXEle.Attribute("Penality").Value);
                if (headerDataXEle.Attribute("Remarks") != null) _generatePaySlipData.Remarks = headerDataXEle.Attribute("Remarks").Value;

                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _generatePaySlipData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
            }
        }

        /// <summary>
        /// Reads back what GetHeaderDataXElement writes, using the same attribute-to-field mapping;
        /// each attribute is optional, and an absent one leaves its field unchanged. Master Ids go
        /// through lh.GetMasterDataFromDataBaseUsingMstId and then lh.ValidateWithGivenIdAndList
        /// against the matching list, while month, year and round-off type are matched locally by
        /// Id. Several RoomCheckInData children would overwrite one another in order.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    if (headerDataXEle.Attribute("TransId") != null) _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    if (headerDataXEle.Attribute("Date") != null) _generatePaySlipData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _generatePaySlipData.Date = DateTime.Now;
                }

                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    CommonMstData _branch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    _generatePaySlipData.Branch = lh.ValidateWithGivenIdAndList(_branch, BranchList);
                }
                if (headerDataXEle.Attribute("PurposeId") != null)
                {
                    CommonMstData _location = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("PurposeId").Value);
                    _generatePaySlipData.PayLocation = lh.ValidateWithGivenIdAndList(_location, PayLocationList);
                }
                if (headerDataXEle.Attribute("AdvanceAccountId") != null)
                {
                    CommonMstData _advanceAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AdvanceAccountId").Value);
                    _generatePaySlipData.AdvanceAccount = lh.ValidateWithGivenIdAndList(_advanceAccount, AdvanceAccountList);
                }
                    if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    CommonMstData _priceList = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("PriceListId").Value);
                    _generatePaySlipData.PayStructure = lh.ValidateWithGivenIdAndList(_priceList, PayStructureList);
                }
                
                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    CommonMstData _executive = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value);
                    _generatePaySlipData.Executive = lh.ValidateWithGivenIdAndList(_executive, ExecutiveList);
                }

                if (headerDataXEle.Attribute("IdProofId") != null)
                {

                    // Convert.ToInt64 runs inside the predicate once per list entry, so a
                    // non-numeric IdProofId throws as soon as roundoffTypeList has an entry.
                    List<MstType> mstInstrumentTypeName = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("IdProofId").Value))).ToList();
                    if (mstInstrumentTypeName != null && mstInstrumentTypeName.Count > 0)
                    {
                        _generatePaySlipData.RoundoffType= mstInstrumentTypeName[0];
                    }
                }

                if (headerDataXEle.Attribute("ReservationNo") != null) _generatePaySlipData.ExclusiveAttendence = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("ReservationNo").Value));
                if (headerDataXEle.Attribute("TaxClassId") != null) _generatePaySlipData.Import = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("TaxClassId").Value));

                if (headerDataXEle.Attribute("LastName") != null)
                {
                    // The saved value is the year number itself, because GetYerasList uses the
                    // year as each entry's Id.
                    List<CommonMstData> year = YearsList.Where(x => x.Id.Equals(Convert.ToInt32(headerDataXEle.Attribute("LastName").Value))).ToList();
                    if (year != null && year.Count >0)
                    _generatePaySlipData.Year = year[0];
                }
                if (headerDataXEle.Attribute("Name") != null)
                {
                    List<MstType> month = MonthsList.Where(x => x.Id.Equals(Convert.ToInt32(headerDataXEle.Attribute("Name").Value))).ToList();
                    if (month != null && month.Count >0)
                    _generatePaySlipData.Month = month[0];
                }
                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    CommonMstData data0 = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AgentId").Value);
                    _generatePaySlipData.EmployeeName = lh.ValidateWithGivenIdAndList(data0, EmployeeList);
                }

                // NetEarnings is seeded from the saved gross salary. BasisType 1 formula gates
                // compare against this figure.
                if (headerDataXEle.Attribute("DiscPerDay") != null)
                {
                    _generatePaySlipData.GrossSalary = Convert.ToDecimal(headerDataXEle.Attribute("DiscPerDay").Value);
                    _generatePaySlipData.NetEarnings = _generatePaySlipData.GrossSalary;
                }

                    if (headerDataXEle.Attribute("TotalAmountPerDay") != null) _generatePaySlipData.Leaves = Convert.ToDecimal(headerDataXEle.Attribute("TotalAmountPerDay").Value);
                if (headerDataXEle.Attribute("LuxuryTaxRate") != null) _generatePaySlipData.AdjustedLeaves = Convert.ToDecimal(headerDataXEle.Attribute("LuxuryTaxRate").Value);
                if (headerDataXEle.Attribute("LuxuryTaxPerDay") != null) _generatePaySlipData.LOPDays = Convert.ToDecimal(headerDataXEle.Attribute("LuxuryTaxPerDay").Value);
                if (headerDataXEle.Attribute("CompanyId") != null) _generatePaySlipData.Hold = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("CompanyId").Value));
                // Both day counts come from the one attribute. Proration in EarningsBodyFilling
                // and CalculateEarningsBasedOnWorkingDays divides by TotalNoofDaysInaMonth and is
                // skipped while it is 0.
                if (headerDataXEle.Attribute("Children") != null)
                {
                    _generatePaySlipData.TotalNoofDaysInaMonth = Convert.ToDecimal(headerDataXEle.Attribute("Children").Value);
                    _generatePaySlipData.NoOfDays = _generatePaySlipData.TotalNoofDaysInaMonth;
                }
                if (headerDataXEle.Attribute("Balance") != null) _generatePaySlipData.PaidDays = Convert.ToDecimal(headerDataXEle.Attribute("Balance").Value);
               
                if (headerDataXEle.Attribute("RoomId") != null) _generatePaySlipData.RequiredRoundOffForNAPSA = Convert.ToInt32(headerDataXEle.Attribute("RoomId").Value);
                if (headerDataXEle.Attribute("RoomTypeId") != null) _generatePaySlipData.RequiredRoundOffForPAYE = Convert.ToInt32(headerDataXEle.Attribute("RoomTypeId").Value);
                if (headerDataXEle.Attribute("RoomRent") != null) _generatePaySlipData.TempEmpPAYEPer = Convert.ToDecimal(headerDataXEle.Attribute("RoomRent").Value);
                
                    if (headerDataXEle.Attribute("GuestChargePerDay") != null) _generatePaySlipData.Roundoff = Convert.ToDecimal(headerDataXEle.Attribute("GuestChargePerDay").Value);
                if (headerDataXEle.Attribute("GuestCharge") != null) _generatePaySlipData.OTHoursPay = Convert.ToDecimal(headerDataXEle.Attribute("GuestCharge").Value);
                // The OT hours are parked in _editOTHours instead of OTHours.
                // FillingValuesForServer applies them after the FinanceReceipts rows are loaded.
                if (headerDataXEle.Attribute("TotalAmount") != null) _editOTHours = Convert.ToDecimal(headerDataXEle.Attribute("TotalAmount").Value);
                if (headerDataXEle.Attribute("Remarks") != null) _generatePaySlipData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                if (headerDataXEle.Attribute("FinalDiscPerDay") != null) _generatePaySlipData.NAPSAPercentage = Convert.ToDecimal(headerDataXEle.Attribute("FinalDiscPerDay").Value);
                if (headerDataXEle.Attribute("FinalDisc") != null) _generatePaySlipData.MaxValue = Convert.ToDecimal(headerDataXEle.Attribute("FinalDisc").Value);

                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _generatePaySlipData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
            }
        }
        /// <summary>
        /// Restores the voucher-style Header. ContraAccountId and VATAccountId are always applied,
        /// both validated against ContraAccountList. Everything else applies only when the element
        /// has a MenuItemId attribute whose value is not PAYROLLADVANCES; an absent MenuItemId also
        /// skips it. Within that block, edit mode decides TransId and Date as in the other readers,
        /// and RefBillNo, RefBillDate, LRNo, Broker, Waybill and ExchangeRate fill InstrumentNo,
        /// InstrumentDate, AdvanceDescription, InstrumentType, InstrumentDetails and AdvanceAmount.
        /// </summary>
        public void HeaderFillingValuesForPayrollAdvance(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (headerDataXEle.Attribute("ContraAccountId") != null)
                {
                    CommonMstData _advanceAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _generatePaySlipData.ContraAccount = lh.ValidateWithGivenIdAndList(_advanceAccount, ContraAccountList);
                }
                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    CommonMstData _advanceAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                    _generatePaySlipData.AdvAccount = lh.ValidateWithGivenIdAndList(_advanceAccount, ContraAccountList);
                }
                if(headerDataXEle.Attribute("MenuItemId")!=null && (!Convert.ToInt32(headerDataXEle.Attribute("MenuItemId").Value).Equals(Convert.ToInt32(MenuItemId.PAYROLLADVANCES))))
                {
                if (editMode)
                {
                    if (headerDataXEle.Attribute("TransId") != null) _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    if (headerDataXEle.Attribute("Date") != null) _generatePaySlipData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _generatePaySlipData.Date = DateTime.Now;
                }

                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    CommonMstData _branch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    _generatePaySlipData.Branch = lh.ValidateWithGivenIdAndList(_branch, BranchList);
                }
                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    CommonMstData _location = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ProjectId").Value);
                    // ProjectId is validated against PayLocationList, as in HeaderFillingValues.
                    _generatePaySlipData.PayLocation = lh.ValidateWithGivenIdAndList(_location, PayLocationList);
                }
                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    CommonMstData _priceList = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("PriceListId").Value);
                    _generatePaySlipData.PayStructure = lh.ValidateWithGivenIdAndList(_priceList, PayStructureList);
                }

                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    CommonMstData _executive = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value);
                    _generatePaySlipData.EmployeeName = lh.ValidateWithGivenIdAndList(_executive, EmployeeList);
                }
                // AccountId is read twice: first into PayementAccount, validated against
                // PayementAccountList, and then into AdvanceAccount just below.
                if (headerDataXEle.Attribute("AccountId") != null)
                {
                    CommonMstData _payAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                    _generatePaySlipData.PayementAccount = lh.ValidateWithGivenIdAndList(_payAccount, PayementAccountList);
                }
                if (headerDataXEle.Attribute("AccountId") != null)
                {
                    CommonMstData _advanceAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                    // AccountId carries the advance account, as the payslip header writes it.
                    _generatePaySlipData.AdvanceAccount = lh.ValidateWithGivenIdAndList(_advanceAccount, AdvanceAccountList);
                }
                if (headerDataXEle.Attribute("RoundoffAccountId") != null)
                {

                    List<MstType> mstInstrumentTypeName = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("RoundoffAccountId").Value))).ToList();
                    if (mstInstrumentTypeName != null && mstInstrumentTypeName.Count > 0)
                    {
                        _generatePaySlipData.RoundoffType = mstInstrumentTypeName[0];
                    }
                }
                if (headerDataXEle.Attribute("RefBillNo") != null) _generatePaySlipData.InstrumentNo = headerDataXEle.Attribute("RefBillNo").Value;
                if (headerDataXEle.Attribute("RefBillDate") != null) _generatePaySlipData.InstrumentDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                if (headerDataXEle.Attribute("LRNo") != null) _generatePaySlipData.AdvanceDescription = headerDataXEle.Attribute("LRNo").Value;
                if (headerDataXEle.Attribute("Remarks") != null) _generatePaySlipData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                if (headerDataXEle.Attribute("Broker") != null) _generatePaySlipData.InstrumentType = headerDataXEle.Attribute("Broker").Value;
                if (headerDataXEle.Attribute("Waybill") != null) _generatePaySlipData.InstrumentDetails = headerDataXEle.Attribute("Waybill").Value;
                if (headerDataXEle.Attribute("ExchangeRate") != null) _generatePaySlipData.AdvanceAmount = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);

                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _generatePaySlipData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
            }
            }
        }

        /// <summary>
        /// Loads a FinanceReceipts element into the grids, routing each FinanceReceiptsData row by
        /// AgreementTransId: 0 earnings, 1 deductions, 2 Emplr, 3 Emp, matching the four builders.
        /// Rows with other values or without the attribute are ignored. With ClearingRequired the
        /// four grids are emptied first, and the OT grid is never touched. Only earnings rows are
        /// dropped when their component validates to Id 0; the other grids keep such rows.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType, bool notCopyVNo)
        {
            if (ClearingRequired)
            {
                _payStructureComponentsDataSource.Clear();
                _emplrPayStructureComponentsDataSource.Clear();
                _empPayStructureComponentsDataSource.Clear();
                _generatePaySilpDeductionsDataSource.Clear();
            }
            int record_No = 0;
            foreach (XElement statusXEle in productsXEle.Elements())
            {
                record_No = record_No + 1;
                if (statusXEle.Name.ToString() == "FinanceReceiptsData")
                {
                    if (statusXEle.Attribute("AgreementTransId") != null)
                    {
                        if (Convert.ToInt32(statusXEle.Attribute("AgreementTransId").Value) == 0)
                        {
                            PayStructureComponentsData data = new PayStructureComponentsData(this);
                            if (statusXEle.Attribute("FinanceTypeId") != null)
                            {
                                CommonMstData mstCostValue4Name = lh.GetMasterDataFromDataBaseUsingMstId(statusXEle.Attribute("FinanceTypeId").Value);
                                data.PayComponent = lh.ValidateWithGivenIdAndList(mstCostValue4Name, PayComponentList);
                            }
                            if (data.PayComponent.Id != 0)
                            {
                                if (statusXEle.Attribute("PrincipalAmount") != null)
                                    data.Amount = Convert.ToDecimal(statusXEle.Attribute("PrincipalAmount").Value);
                                if (statusXEle.Attribute("AmountPaid") != null)
                                    data.Earnings = Convert.ToDecimal(statusXEle.Attribute("AmountPaid").Value);
                                if (statusXEle.Attribute("HirerNameId") != null)
                                    data.IsOverTimeAttendance = Convert.ToInt32(statusXEle.Attribute("HirerNameId").Value);
                                _payStructureComponentsDataSource.Add(data);
                            }
                        }
                        else if (Convert.ToInt32(statusXEle.Attribute("AgreementTransId").Value) == 1)
                        {
                            PayStructureComponentsData data = new PayStructureComponentsData(this);
                            if (statusXEle.Attribute("FinanceTypeId") != null)
                            {
                                CommonMstData mstCostValue4Name = lh.GetMasterDataFromDataBaseUsingMstId(statusXEle.Attribute("FinanceTypeId").Value);
                                data.DeductionPayComponent = lh.ValidateWithGivenIdAndList(mstCostValue4Name, PayComponentList);
                            }
                            if (statusXEle.Attribute("PrincipalPaid") != null) data.DeductionAmount = Convert.ToDecimal(statusXEle.Attribute("PrincipalPaid").Value);
                            if (statusXEle.Attribute("InterestPaid") != null) data.DeductionEntitlement = Convert.ToDecimal(statusXEle.Attribute("InterestPaid").Value);
                            if (statusXEle.Attribute("InstallmentNo") != null) data.IsNAPSA = Convert.ToInt32(statusXEle.Attribute("InstallmentNo").Value);
                            if (statusXEle.Attribute("PaymentAccountId") != null) data.IsPAYE = Convert.ToInt32(statusXEle.Attribute("PaymentAccountId").Value);
                            // Id 0 means the component did not validate, so the saved LineInfo
                            // name is put back and the row still shows its label.
                            if (data.DeductionPayComponent.Id == 0)
                            {
                                if (statusXEle.Attribute("LineInfo") != null)
                                {
                                    data.DeductionPayComponent.Name = statusXEle.Attribute("LineInfo").Value;
                                }
                            }
                            _generatePaySilpDeductionsDataSource.Add(data);
                        }
                        else if (Convert.ToInt32(statusXEle.Attribute("AgreementTransId").Value) == 2)
                        {
                            PayStructureComponentsData data = new PayStructureComponentsData(this);
                            if (statusXEle.Attribute("FinanceTypeId") != null)
                            {
                                CommonMstData mstCostValue4Name = lh.GetMasterDataFromDataBaseUsingMstId(statusXEle.Attribute("FinanceTypeId").Value);
                                data.EmplrPayComponent = lh.ValidateWithGivenIdAndList(mstCostValue4Name, PayComponentList);
                            }
                            if (statusXEle.Attribute("PrincipalAmount") != null) data.EmplrEntitlement = Convert.ToDecimal(statusXEle.Attribute("PrincipalAmount").Value);
                            if (statusXEle.Attribute("AmountPaid") != null) data.EmplrEarnings = Convert.ToDecimal(statusXEle.Attribute("AmountPaid").Value);
                            _emplrPayStructureComponentsDataSource.Add(data);
                        }
                        else if (Convert.ToInt32(statusXEle.Attribute("AgreementTransId").Value) == 3)
                        {
                            PayStructureComponentsData data = new PayStructureComponentsData(this);
                            if (statusXEle.Attribute("FinanceTypeId") != null)
                            {
                                CommonMstData mstCostValue4Name = lh.GetMasterDataFromDataBaseUsingMstId(statusXEle.Attribute("FinanceTypeId").Value);
                                data.EmpPayComponent = lh.ValidateWithGivenIdAndList(mstCostValue4Name, PayComponentList);
                            }
                            if (statusXEle.Attribute("PrincipalAmount") != null) data.EmpEntitlement = Convert.ToDecimal(statusXEle.Attribute("PrincipalAmount").Value);
                            if (statusXEle.Attribute("AmountPaid") != null) data.EmpEarnings = Convert.ToDecimal(statusXEle.Attribute("AmountPaid").Value);
                            _empPayStructureComponentsDataSource.Add(data);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Replaces the OT grid. Every row gets IsOverTimeAttendance 1 and is built without a
        /// view-model reference, unlike most other grid rows.
        /// </summary>
        private void OTFillingValues(XElement otXEle)
        {
            _OTPayComponentsDataSource.Clear();
            foreach(XElement xele in otXEle.Elements())
            {
                if (xele.Name.ToString() == "OTData")
                {
                    PayStructureComponentsData data = new PayStructureComponentsData();
                    if (xele.Attribute("MemberId") != null)
                    {
                        CommonMstData mstCostValue4Name = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("MemberId").Value);
                        data.PayComponent = lh.ValidateWithGivenIdAndList(mstCostValue4Name, PayComponentList);
                    }
                    data.IsOverTimeAttendance = 1;
                    if (xele.Attribute("InterestRate") != null)
                        data.OTHours= Convert.ToDecimal(xele.Attribute("InterestRate").Value);
                    if (xele.Attribute("Interest") != null)
                        data.OTHoursPay = Convert.ToDecimal(xele.Attribute("Interest").Value);
                    if (xele.Attribute("TotalAmount") != null)
                        data.OTAmount = Convert.ToDecimal(xele.Attribute("TotalAmount").Value);
                    _OTPayComponentsDataSource.Add(data);

                }
            }
        }


        /// <summary>
        /// Replaces the PAYE bands in saved order, which GetPAYEData depends on.
        /// </summary>
        public void PayeBodyFillingValues(XElement payeXEle)
        {
            _payeDataSource.Clear();
            foreach (XElement xele in payeXEle.Elements())
            {
                if (xele.Name.ToString() == "PayeData")
                {
                    PayStructureComponentsData date = new PayStructureComponentsData(this);
                    if (xele.Attribute("PaidAmount") != null)
                        date.FromAmount = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                    if (xele.Attribute("ActualPaidAmount") != null)
                        date.ToAmount = Convert.ToDecimal(xele.Attribute("ActualPaidAmount").Value);
                    if (xele.Attribute("BankCharges") != null)
                        date.TaxRate = Convert.ToDecimal(xele.Attribute("BankCharges").Value);
                    _payeDataSource.Add(date);
                }
            }
        }
        /// <summary>
        /// Appends BillsAdjusmentData rows to _billsAdjustmentsDataSource without clearing it
        /// first; EmployeeBodyFilling is where that collection is cleared. Each row gets its own
        /// new BillsAdjustmentsViewModel. RefBillDate and RefBillNo are read when present, although
        /// GetBillsAdjustmentDataXElement does not write them.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            foreach(XElement BillXele in billsAdjustmentsXEle.Elements())
            {
                if (BillXele.Name.ToString() == "BillsAdjusmentData")
                {
                    BillsAdjustmentsData data = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    if (BillXele.Attribute("PendingId")!=null)
                        data.PendingId = Convert.ToInt64(BillXele.Attribute("PendingId").Value);
                    if (BillXele.Attribute("Date") != null)
                        data.Date = BillXele.Attribute("Date").Value;
                    if (BillXele.Attribute("VoucherNo") != null)
                        data.VoucherNo = BillXele.Attribute("VoucherNo").Value;
                    if (BillXele.Attribute("AgainstTransId") != null)
                        data.AgainstTransId = Convert.ToInt64(BillXele.Attribute("AgainstTransId").Value);
                    if (BillXele.Attribute("RefBillDate") != null)
                        data.RefBillDate = BillXele.Attribute("RefBillDate").Value;
                    if (BillXele.Attribute("RefBillNo") != null)
                        data.RefBillNo = BillXele.Attribute("RefBillNo").Value;
                    if (BillXele.Attribute("PendingRaised") != null)
                        data.PendingRaised = Convert.ToDecimal(BillXele.Attribute("PendingRaised").Value);
                    if (BillXele.Attribute("Balance") != null)
                        data.Balance = Convert.ToDecimal(BillXele.Attribute("Balance").Value);
                    if (BillXele.Attribute("AmountAdjust") != null)
                        data.Adjustments = Convert.ToDecimal(BillXele.Attribute("AmountAdjust").Value);

                    _billsAdjustmentsDataSource.Add(data);
                    
                }
                
                           
            }
        }

        /// <summary>
        /// Replaces the leave adjustments. The leave type comes straight from the master lookup
        /// with no list validation, and TotAvaLeaves is not restored here.
        /// </summary>
        private void LeavesAdjustmentFillingValues(XElement leavesAdjustmentsXEle)
        {
            _leavesAdjustmentsDataSource.Clear();
            foreach (XElement leaveXele in leavesAdjustmentsXEle.Elements())
            {
                if (leaveXele.Name.ToString() == "LeavesAdjusmentData")
                {
                    PayrollLeavesAdjustmentsData data = new PayrollLeavesAdjustmentsData(new PayrollLeavesAdjustmentViewModel());
                    if (leaveXele.Attribute("PaidAmount") != null)
                        data.LeavesTaken = Convert.ToDecimal(leaveXele.Attribute("PaidAmount").Value);
                    if (leaveXele.Attribute("AgainstTransId2") != null)
                        data.LeavesType = lh.GetMasterDataFromDataBaseUsingMstId(leaveXele.Attribute("AgainstTransId2").Value);
                    _leavesAdjustmentsDataSource.Add(data);
                }
            }
        }
        /// <summary>
        /// Returns true when the database returns "0" or nothing, and false for any other text,
        /// including "1".
        /// </summary>
        public bool GetEmployeePayslipValidation()

        {
            XElement employeeXEle = new XElement("EmployeeInfo", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id),
               new XAttribute("Month", _generatePaySlipData.Month.Id), new XAttribute("Year", _generatePaySlipData.Year.Id));

            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrValidate.ToString(), employeeXEle, TransType.PayslipValidation.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "0") return true;
                else return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the opposite convention to GetEmployeePayslipValidation: true when the result is
        /// "1" or empty, false otherwise. The MenuItemId attribute here carries the Employee master
        /// type value.
        /// </summary>
        public bool EmployeeValidationOnSelectedMonth()

        {
            XElement employeeXEle = new XElement("EmployeeInfo", new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Employee)), new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id),
               new XAttribute("MonthId", _generatePaySlipData.Month.Id), new XAttribute("Year", _generatePaySlipData.Year.Id));

            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrValidate.ToString(), employeeXEle, TransType.Print.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "1") return true;
                else return false;
            }
            return true;
        }

        /// <summary>
        /// Recomputes each earnings row from attendance. Rows that are neither OT nor EMPBasic get
        /// Earnings = Amount − Amount × (LOPDays + NADays) / TotalNoofDaysInaMonth when both the
        /// month length and PaidDays are positive; for example, 3000 with 2 LOP and 1 NA day in a
        /// 30-day month gives 2700. EMPBasic rows take their figure from the ad hoc data, one
        /// database call per row. A negative PaidDays leaves every row unchanged.
        /// </summary>
        public void CalculateEarningsBasedOnWorkingDays()
        {
            if (_payStructureComponentsDataSource.Count() > 0)
            {
                foreach (var recs in _payStructureComponentsDataSource)
                {
                    if (_generatePaySlipData.TotalNoofDaysInaMonth > 0 && recs.IsOverTimeAttendance == 0 && recs.IsBasicPay != Convert.ToInt32(ComponentsType.EMPBasic))
                    {
                        if (_generatePaySlipData.PaidDays > 0)
                        {
                            recs.Earnings = recs.Amount - ((recs.Amount * (_generatePaySlipData.LOPDays + _generatePaySlipData.NADays)) / _generatePaySlipData.TotalNoofDaysInaMonth);
                        }
                    }
                    if (recs.IsBasicPay == Convert.ToInt32(ComponentsType.EMPBasic) && _generatePaySlipData.PaidDays > 0)
                    {
                        XElement adhockXEle = new XElement("AdhocEarnings");

                        XElement adhockEleractData = new XElement("AdhocEarningsData", new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id), new XAttribute("Year", _generatePaySlipData.Date.Year),
                            new XAttribute("Month", _generatePaySlipData.Month.Name), new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EMPOPENINGBALANCES)),
                            new XAttribute("PayComponentId", recs.PayComponent.Id));
                        adhockXEle.Add(adhockEleractData);

                        string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGetAdhockData.ToString(), adhockXEle, TransType.SubForm.ToString());
                        if (!string.IsNullOrEmpty(result))
                        {
                            XElement dataXel = XElement.Parse(result);
                            if (dataXel != null && dataXel.HasElements)
                            {
                                foreach (XElement componentXEle in dataXel.Elements())
                                {
                                    long payComponentId = Convert.ToInt64(componentXEle.Attribute("PayComponentId").Value);
                                    decimal earnings = Convert.ToDecimal(componentXEle.Attribute("Earnings").Value);
                                    decimal deductions = Convert.ToDecimal(componentXEle.Attribute("Deductions").Value);
                                    // Earnings take priority: a returned entry with positive
                                    // earnings replaces the row's Earnings, and only when earnings
                                    // are not positive are positive deductions recorded on this
                                    // earnings row's own deduction fields. Every returned entry is
                                    // applied in turn, so the last one with a value prevails.
                                    if (earnings > decimal.Zero)
                                    {
                                        recs.Earnings = earnings;
                                    }
                                    else if (deductions > decimal.Zero)
                                    {
                                        recs.DeductionPayComponent = lh.GetCommonMstData(payComponentId);
                                        recs.DeductionAmount = deductions;
                                    }
                                    
                                }
                            }
                        }
                    }
                    // With PaidDays 0 every row, OT included, drops to zero, even after any ad hoc
                    // figure set above.
                    if(_generatePaySlipData.PaidDays == 0)
                    {
                        recs.Earnings = decimal.Zero;
                    }
                }
            }
        }

        /// <summary>
        /// Deduction counterpart of CalculateEarningsBasedOnWorkingDays. With PaidDays above zero,
        /// every non-EMPBasic row, including the NAPSA and PAYE rows, has its DeductionAmount reset
        /// to its DeductionEntitlement. PaidDays 0 zeroes every row. Run the footer updates
        /// afterwards, since this method changes only the rows.
        /// </summary>
        public void CalculateDedactionsBasedOnWorkingDays()
        {
            if (_generatePaySilpDeductionsDataSource.Count() > 0)
            {
                foreach (var recs in _generatePaySilpDeductionsDataSource)
                {
                    if (_generatePaySlipData.PaidDays > 0 && recs.IsBasicPay != Convert.ToInt32(ComponentsType.EMPBasic))
                    {
                        recs.DeductionAmount = recs.DeductionEntitlement;
                    }
                    // EMPBasic deductions keep their current amount unless the ad hoc data returns
                    // a positive deduction; ad hoc earnings are ignored here.
                    if (recs.IsBasicPay == Convert.ToInt32(ComponentsType.EMPBasic) && _generatePaySlipData.PaidDays > 0)
                    {
                        XElement adhockXEle = new XElement("AdhocEarnings");

                        XElement adhockEleractData = new XElement("AdhocEarningsData", new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id), new XAttribute("Year", _generatePaySlipData.Date.Year),
                            new XAttribute("Month", _generatePaySlipData.Month.Name), new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EMPOPENINGBALANCES)),
                            new XAttribute("PayComponentId", recs.DeductionPayComponent.Id));
                        adhockXEle.Add(adhockEleractData);

                        string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGetAdhockData.ToString(), adhockXEle, TransType.SubForm.ToString());
                        if (!string.IsNullOrEmpty(result))
                        {
                            XElement dataXel = XElement.Parse(result);
                            if (dataXel != null && dataXel.HasElements)
                            {
                                foreach (XElement componentXEle in dataXel.Elements())
                                {
                                    long payComponentId = Convert.ToInt64(componentXEle.Attribute("PayComponentId").Value);
                                    decimal earnings = Convert.ToDecimal(componentXEle.Attribute("Earnings").Value);
                                    decimal deductions = Convert.ToDecimal(componentXEle.Attribute("Deductions").Value);
                                    if (deductions > decimal.Zero)
                                    {
                                        recs.DeductionAmount = deductions;
                                    }

                                }
                            }
                        }
                    }
                    if(_generatePaySlipData.PaidDays ==0)
                    {
                        recs.DeductionAmount = decimal.Zero;
                    }
                }
            }
        }

        /// <summary>
        /// Sums TotAvaLeaves over the leave adjustments, or sets 0 when there are none.
        /// </summary>
        public void CalculateAdjustedLeaves()
        {
            if (_leavesAdjustmentsDataSource != null && _leavesAdjustmentsDataSource.Count() > 0)
            {
                _generatePaySlipData.AdjustedLeaves = _leavesAdjustmentsDataSource.Sum(x => x.TotAvaLeaves);
            }
            else
            {
                _generatePaySlipData.AdjustedLeaves = 0;
            }
        }

        /// <summary>
        /// Adds, per leave row, only the leave taken beyond what was available, then adds
        /// LOPLeaves. With taken/available of 5/3 and 1/4 and LOPLeaves 1, LOPDays is 2 + 0 + 1 =
        /// 3. Earnings proration reads LOPDays, so recalculate the earnings after this.
        /// </summary>
        public void CalculateLOPDays()
        {
            decimal lopdays;
            lopdays = 0;
            foreach (var recs in _leavesAdjustmentsDataSource)
            {
                if (recs.LeavesTaken > recs.TotAvaLeaves)
                {
                    lopdays = (recs.LeavesTaken - recs.TotAvaLeaves) + lopdays;
                }
            }
            _generatePaySlipData.LOPDays = lopdays + _generatePaySlipData.LOPLeaves;
        }

        /// <summary>
        /// Maps full English month names, matched case-sensitively, to 1–12. Anything else,
        /// including null or an abbreviation, returns 1.
        /// </summary>
        public int GetMonthId(string month)
        {
            switch (month)
            {
                case "January":
                    return 1;
                case "February":
                    return 2;
                case "March":
                    return 3;
                case "April":
                    return 4;
                case "May":
                    return 5;
                case "June":
                    return 6;
                case "July":
                    return 7;
                case "August":
                    return 8;
                case "September":
                    return 9;
                case "October":
                    return 10;
                case "November":
                    return 11;
                case "December":
                    return 12;
                default:
                    return 1;
            }


        }
        /// <summary>
        /// Returns false when the selected year and month are earlier than the join month. For
        /// example, joining in month 6 makes month 5 of that year invalid and month 6 valid. The
        /// day of joining is ignored.
        /// </summary>
        public bool GetValidationForEmployeeJoinDate()
        {
            if (_generatePaySlipData.Year.Id < _generatePaySlipData.JoinDate.Year)
                return false;
            else if (_generatePaySlipData.Year.Id == _generatePaySlipData.JoinDate.Year)
            {
                if (_generatePaySlipData.Month.Id < _generatePaySlipData.JoinDate.Month)
                    return false;
                else return true;
            }
            else return true;
        }
        #endregion Methods

        #region Employee Methods

        /// <summary>
        /// Loads the selected employee's pay structure and rebuilds the payslip from it. On a
        /// non-empty result it clears the earnings, deductions, dummy lookup, bills adjustments,
        /// Emplr and Emp grids and fills them component by component. It then adds ad hoc amounts,
        /// derives the NAPSA and PAYE rows and refreshes footers and net salary. The OT grid and
        /// leave adjustments are kept. An empty result shows an information message and leaves
        /// every grid unchanged. PayStructure and EmployeeName must be selected.
        /// </summary>
        public void EmployeeBodyFilling()
        {
            XElement monthlyXEle = new XElement("PayComponent");
            XElement attenXEle = new XElement("PayComponentData",  
                                               new XAttribute("PayStructureId", _generatePaySlipData.PayStructure.Id),
                                               new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id));
            monthlyXEle.Add(attenXEle);
            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGet.ToString(), monthlyXEle, TransType.Save.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement dataXEle = XElement.Parse(result);
                _payStructureComponentsDataSource.Clear();
                _generatePaySilpDeductionsDataSource.Clear();
                // The dummy lookup is cleared along with the grids, so formula tokens resolve only
                // against this structure's components.
                _payComponentsDummyDataSource.Clear();
                _billsAdjustmentsDataSource.Clear();
                _emplrPayStructureComponentsDataSource.Clear();
                _empPayStructureComponentsDataSource.Clear();
                PayComponentsBodyFillingProcess(dataXEle);
                GetAdhocEarningsAndDeductions();
                // This first refresh matters: the NAPSA and PAYE rows built next read
                // _footerData.Earnings, which must already include the ad hoc earnings.
                UpdateFooterData();
               GetNAPSAandPAYEData();
                // The second refresh picks up the new deduction rows. The PAYE row still holds its
                // taxable base here, since GetPAYEData is reached only through DeductionsPAYEBody.
                UpdateFooterData();
                UpdateFooterDataForDeductions();
                UpdateNetSalary();
            }
            else
            {
                DataLibCustomMessageBox customMessageBox = new DataLibCustomMessageBox(MessageType.Info, "There is no Pay Structures");
                customMessageBox.ShowDialog();
            }
        }
        /// <summary>
        /// Elements are processed in document order. Because formula tokens resolve against rows
        /// already in the dummy lookup, a component must appear after every component its formula
        /// refers to.
        /// </summary>
        private void PayComponentsBodyFillingProcess(XElement dataXele)
        {
            foreach (XElement payXEle in dataXele.Elements())
            {
                GetPayComponentsData(payXEle, dataXele);
            }
           
        }

        /// <summary>
        /// Fetches this month's ad hoc amounts for the employee and merges them into the grids.
        /// Positive earnings are added onto every earnings row with that component, or become a new
        /// row if none exists; otherwise positive deductions are merged into the deductions grid
        /// the same way. An entry with both positive adds only the earnings. Each returned element
        /// must carry PayComponentId, Earnings and Deductions, or reading .Value throws.
        /// </summary>
        private void GetAdhocEarningsAndDeductions()
        {
            XElement adhockXEle = new XElement("AdhocEarnings");
            
            XElement adhockEleractData = new XElement("AdhocEarningsData", new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id), new XAttribute("Year", _generatePaySlipData.Date.Year),
                new XAttribute("Month", _generatePaySlipData.Month), new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EMPOPENINGBALANCES)));
            adhockXEle.Add(adhockEleractData);

            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGetAdhockEarnings.ToString(), adhockXEle, TransType.AdhocEarnings.ToString());
            if (!string.IsNullOrEmpty(result))
            {

                XElement dataXel = XElement.Parse(result);
                if (dataXel != null && dataXel.HasElements)
                {
                    foreach (XElement componentXEle in dataXel.Elements())
                    {
                        long payComponentid = Convert.ToInt64(componentXEle.Attribute("PayComponentId").Value);
                        decimal earnings = Convert.ToDecimal(componentXEle.Attribute("Earnings").Value);
                        decimal deductions = Convert.ToDecimal(componentXEle.Attribute("Deductions").Value);
                        if (earnings > decimal.Zero)
                        {
                            List<PayStructureComponentsData> earningsData = _payStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(payComponentid)).ToList();
                            if (earningsData != null)
                            {
                                if (earningsData.Count > 0)
                                {
                                    // Select is lazy, so ToList is what actually runs the
                                    // assignment. For example, a row at 2000 with 500 returned
                                    // becomes 2500.
                                    earningsData.Select(x => x.Earnings = x.Earnings + earnings).ToList();
                                }
                                else
                                {
                                    PayStructureComponentsData data = new PayStructureComponentsData();
                                    data.PayComponent = lh.GetCommonMstData(payComponentid);
                                    data.Earnings = earnings;
                                    _payStructureComponentsDataSource.Add(data);
                                }
                            }
                        }
                        else if(deductions > decimal.Zero)
                        {
                            List<PayStructureComponentsData> deductionsData = _generatePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(payComponentid)).ToList();
                            if (deductionsData != null)
                            {
                                if (deductionsData.Count > 0)
                                {
                                    deductionsData.Select(x => x.DeductionAmount = x.DeductionAmount + deductions).ToList();
                                }
                                else
                                {
                                    PayStructureComponentsData data = new PayStructureComponentsData();
                                    data.DeductionPayComponent = lh.GetCommonMstData(payComponentid);
                                    data.DeductionAmount = deductions;
                                    _generatePaySilpDeductionsDataSource.Add(data);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes one pay-structure element by ComponentType: 1 earnings, 2 deductions, 3 Emplr, 4
        /// Emp, refreshing the matching footer after each. Elements without ComponentType are
        /// skipped, while any other value still triggers the net-salary refresh at the end.
        /// </summary>
        public void GetPayComponentsData(XElement xele, XElement fullPayStructureSourceXele)
        {
            if ( xele.Attribute("ComponentType") !=null)
            {
                if (xele.Attribute("ComponentType").Value.Equals("1"))
                {
                    EarningsBodyFilling(xele);
                    UpdateFooterData();
                }
                else if (xele.Attribute("ComponentType").Value.Equals("2"))
                {
                    DeductionsBodyFilling(xele);
                    UpdateFooterDataForDeductions();
                }
                else if (xele.Attribute("ComponentType").Value.Equals("3"))
                {
                    EmplrEarningsBodyFilling(xele);
                    UpdateFooterData();
                }
                else if (xele.Attribute("ComponentType").Value.Equals("4"))
                {
                    EmpEarningsBodyFilling(xele);
                    UpdateFooterData();
                }
                UpdateNetSalary();
            }
        }
        /// <summary>
        /// Builds one earnings row. A non-OT component with BasisId 1 goes only into the dummy
        /// lookup, with Amount = GrossSalary and Earnings = NetEarnings, so that later formulas can
        /// refer to it. Other bases evaluate BaseFormula. An OT component takes its Amount
        /// directly, is flagged IsOverTimeAttendance 1 and sets OTHoursPay. Elements lacking
        /// IsOverTimeAttendance, or non-OT elements lacking BasisId or BaseFormula, add nothing.
        /// </summary>
        private void EarningsBodyFilling(XElement payXEle)
        {
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            PayStructureComponentsData data = new PayStructureComponentsData(this);
                            data.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                            data.Amount = _generatePaySlipData.GrossSalary;
                            data.Earnings = _generatePaySlipData.NetEarnings;
                            _payComponentsDummyDataSource.Add(data);
                        }
                        else
                        {
                            if (payXEle.Attribute("BaseFormula") != null)
                            {
                                bool canCalculateformula = false;
                                int basisTypeid = 0;
                                // BasisId 2 always evaluates the formula. BasisId 3 evaluates it
                                // only when the figure chosen by BasisType lies within MinAmount
                                // to MaxAmount inclusive: 1 NetEarnings, 2 GrossSalary, 3 the
                                // Earnings of the first dummy row with IsBasicPay 1. Any other
                                // BasisId, or absent limits, leaves the gate closed.
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))

                                    canCalculateformula = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {
                                        if (payXEle.Attribute("BasisType") != null)
                                            basisTypeid = Convert.ToInt32(payXEle.Attribute("BasisType").Value);
                                        if (basisTypeid == 1)
                                        {
                                            if (_generatePaySlipData.NetEarnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _generatePaySlipData.NetEarnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                canCalculateformula = true;
                                        }
                                        else if (basisTypeid == 2)
                                        {
                                            if (_generatePaySlipData.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _generatePaySlipData.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                canCalculateformula = true;
                                        }
                                        else if (basisTypeid == 3)
                                        {
                                            // Only the first basic-pay row in the dummy lookup
                                            // counts, and it must have been added by an earlier
                                            // element.
                                            List<PayStructureComponentsData> basicPay = _payComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1)).ToList();
                                            if (basicPay != null && basicPay.Count > 0)
                                            {
                                                if (basicPay[0].Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && basicPay[0].Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    canCalculateformula = true;
                                            }
                                        }
                                    }
                                }
                                string formula = string.Empty;
                                string baseFormulaStr = payXEle.Attribute("BaseFormula").Value;
                                if (canCalculateformula)
                                {

                                    // This overload resolves tokens from the dummy rows' Amount,
                                    // so earnings formulas work on full amounts before proration.
                                    // A string without tokens is read as a plain decimal, so an
                                    // expression such as 1000*0.4 with no tokens fails TryParse
                                    // and becomes 0.
                                    if (baseFormulaStr.Contains("$$"))
                                    {
                                        formula = RecursiveString(baseFormulaStr);
                                    }
                                    else
                                    {
                                        decimal formulaResult = 0;
                                        decimal.TryParse(baseFormulaStr, out formulaResult);
                                        formula = formulaResult.ToString();
                                    }
                                }
                                // When the gate stays closed, formula stays empty and the amount
                                // comes out as zero, yet the row below is still created or
                                // updated.
                                decimal amount = Evaluate(formula);
                                PayStructureComponentsData data = new PayStructureComponentsData(this);
                                data.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                // A component already in the grid, for example from a repeated
                                // element, is updated in place instead of duplicated, and its
                                // dummy copy is kept in step.
                                List<PayStructureComponentsData> dataList = _payStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(data.PayComponent.Id)).ToList();
                                if(dataList != null && dataList.Count > 0)
                                {
                                    decimal payableamount = dataList[0].Earnings;
                                    // If the month length is 0, payableamount keeps the row's
                                    // previous Earnings while Amount takes the new figure.
                                    if (_generatePaySlipData.TotalNoofDaysInaMonth > decimal.Zero)
                                        payableamount = amount - ((amount * (_generatePaySlipData.LOPDays + _generatePaySlipData.NADays)) / _generatePaySlipData.TotalNoofDaysInaMonth);
                                    dataList[0].Amount = amount;
                                    dataList[0].Earnings = payableamount;
                                    List<PayStructureComponentsData> dataList1 = _payComponentsDummyDataSource.Where(x => x.PayComponent.Id.Equals(data.PayComponent.Id)).ToList();
                                    if (dataList1 != null && dataList1.Count > 0)
                                    {
                                        dataList1[0].Amount = amount;
                                        dataList1[0].Earnings = payableamount;
                                    }
                                    
                                }
                                else
                                {
                                    // For a new row, Earnings is prorated as in
                                    // CalculateEarningsBasedOnWorkingDays; for example, 3000 with
                                    // 3 lost days out of 30 gives 2700. With a zero month length,
                                    // Earnings is left as the constructor set it.
                                    data.Amount = amount;
                                    if (_generatePaySlipData.TotalNoofDaysInaMonth > decimal.Zero)
                                        data.Earnings = data.Amount - ((data.Amount * (_generatePaySlipData.LOPDays + _generatePaySlipData.NADays)) / _generatePaySlipData.TotalNoofDaysInaMonth);
                                    if (payXEle.Attribute("IsBasicPay") != null)
                                        data.IsBasicPay = Convert.ToInt32(payXEle.Attribute("IsBasicPay").Value);
                                    // The same object goes into both collections, so later changes
                                    // to its Earnings show in the grid and in formula lookups
                                    // alike.
                                    _payStructureComponentsDataSource.Add(data);
                                    _payComponentsDummyDataSource.Add(data);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // OT components need PayComponentId and Amount attributes. OTHoursPay is
                    // overwritten by each OT component, so the last one processed across all four
                    // component types sets it.
                    PayStructureComponentsData data = new PayStructureComponentsData(this);
                    data.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                    data.Amount = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                    data.IsOverTimeAttendance = 1;
                    _payStructureComponentsDataSource.Add(data);
                    _generatePaySlipData.OTHoursPay = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                }
            }
        }
        /// <summary>
        /// Builds one deduction row. BasisId 1 with a positive Amount adds a fixed row whose amount
        /// equals its entitlement, and a zero or negative fixed Amount adds nothing. Other bases
        /// need a DisableCalc attribute: 1 adds a zero row once per component; otherwise
        /// BaseFormula goes through the same BasisId/BasisType gate as earnings, with tokens
        /// resolved from the dummy rows' Earnings.
        /// </summary>
        private void DeductionsBodyFilling(XElement payXEle)
        {
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0m)
                            {
                                PayStructureComponentsData data = new PayStructureComponentsData(this);
                                data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                data.DeductionEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                                data.DeductionAmount = data.DeductionEntitlement;
                                _generatePaySilpDeductionsDataSource.Add(data);
                            }
                        }
                        else
                        {
                            // An existing row for the component is left as it is and the new
                            // object is discarded, so repeated disabled components do not add
                            // duplicates.
                            if(Convert.ToInt32(payXEle.Attribute("DisableCalc").Value) == 1)
                            {
                                PayStructureComponentsData data = new PayStructureComponentsData(this);
                                data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                List<PayStructureComponentsData> dataList = _generatePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(data.DeductionPayComponent.Id)).ToList();
                                if(dataList != null && dataList.Count > 0)
                                {
                                    data.DeductionEntitlement = decimal.Zero;
                                    data.DeductionAmount = decimal.Zero;
                                }
                                else
                                {
                                    data.DeductionEntitlement = decimal.Zero;
                                    data.DeductionAmount = decimal.Zero;
                                    _generatePaySilpDeductionsDataSource.Add(data);
                                }
                            }
                            else if (payXEle.Attribute("BaseFormula") != null)
                            {
                                bool canCalculateformula = false;
                                int basisTypeid = 0;
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))

                                    canCalculateformula = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {
                                        if (payXEle.Attribute("BasisType") != null)
                                            basisTypeid = Convert.ToInt32(payXEle.Attribute("BasisType").Value);
                                        if (basisTypeid == 1)
                                        {
                                            if (_generatePaySlipData.NetEarnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _generatePaySlipData.NetEarnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                canCalculateformula = true;
                                        }
                                        else if (basisTypeid == 2)
                                        {
                                            if (_generatePaySlipData.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _generatePaySlipData.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                canCalculateformula = true;
                                        }
                                        else if (basisTypeid == 3)
                                        {
                                            List<PayStructureComponentsData> basicPay = _payComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1)).ToList();
                                            if (basicPay != null && basicPay.Count > 0)
                                            {
                                                if (basicPay[0].Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && basicPay[0].Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    canCalculateformula = true;
                                            }
                                        }
                                    }
                                }
                                string formula = string.Empty;
                                if (canCalculateformula)
                                {
                                    string baseFormulaStr = payXEle.Attribute("BaseFormula").Value;
                                    if (baseFormulaStr.Contains("$$"))
                                    {
                                        formula = RecursiveString(baseFormulaStr, 1);
                                    }
                                    else
                                    {
                                        decimal formulaResult = 0;
                                        decimal.TryParse(baseFormulaStr, out formulaResult);
                                        formula = formulaResult.ToString();
                                    }
                                }
                                // IsBasicPay 3 with NoneedPF adds a zero row, but only when the
                                // gate is open. IsBasicPay 2 with NoneedESI adds a zero row
                                // regardless of the gate. Neither checks for an existing row, and
                                // the IsBasicPay attribute is required on this path.
                                if (payXEle.Attribute("IsBasicPay").Value.Equals("3") && _generatePaySlipData.NoneedPF)
                                {
                                    if (canCalculateformula)
                                    {
                                        PayStructureComponentsData data = new PayStructureComponentsData(this);
                                        data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                        data.DeductionAmount = decimal.Zero;
                                        _generatePaySilpDeductionsDataSource.Add(data);
                                    }
                                }
                                else if (payXEle.Attribute("IsBasicPay").Value.Equals("2") && _generatePaySlipData.NoneedESI)
                                {
                                    PayStructureComponentsData data = new PayStructureComponentsData(this);
                                    data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                    data.DeductionAmount = decimal.Zero;
                                    _generatePaySilpDeductionsDataSource.Add(data);
                                }
                                else
                                {
                                    decimal amount = Evaluate(formula);
                                    PayStructureComponentsData data = new PayStructureComponentsData(this);
                                    data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                    List<PayStructureComponentsData> dataList = _generatePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(data.DeductionPayComponent.Id)).ToList();
                                    // An existing row receives the formula result only while its
                                    // entitlement is still zero, so the first non-zero entitlement
                                    // for a component is kept and later elements cannot change it.
                                    if (dataList != null && dataList.Count > 0)
                                    {
                                        if (dataList[0].DeductionEntitlement == decimal.Zero)
                                        {
                                            dataList[0].DeductionEntitlement = amount;
                                            dataList[0].DeductionAmount = amount;
                                        }
                                    }
                                    else
                                    {
                                        data.DeductionEntitlement = amount;
                                        data.DeductionAmount = amount;
                                        _generatePaySilpDeductionsDataSource.Add(data);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // OT deductions record Amount as the entitlement only. DeductionAmount is not
                    // set here; CalculateDedactionsBasedOnWorkingDays copies the entitlement
                    // across when PaidDays is positive.
                    PayStructureComponentsData data = new PayStructureComponentsData(this);
                    data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                    data.IsOverTimeAttendance = 1;
                    data.DeductionEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                    _generatePaySilpDeductionsDataSource.Add(data);
                    _generatePaySlipData.OTHoursPay = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                }
            }
        }

        /// <summary>
        /// Emplr counterpart of DeductionsBodyFilling. It follows the same BasisId, DisableCalc,
        /// formula-gate, NoneedPF, NoneedESI and first-non-zero rules, and writes EmplrEntitlement
        /// and EmplrEarnings into the Emplr grid.
        /// </summary>
        private void EmplrEarningsBodyFilling(XElement payXEle)
        {
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0m)
                            {
                                PayStructureComponentsData data = new PayStructureComponentsData(this);
                                data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                data.EmplrEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                                data.EmplrEarnings = data.EmplrEntitlement;
                                _emplrPayStructureComponentsDataSource.Add(data);
                            }
                        }
                        else
                        {
                            if (Convert.ToInt32(payXEle.Attribute("DisableCalc").Value) == 1)
                            {
                                PayStructureComponentsData data = new PayStructureComponentsData(this);
                                data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                List<PayStructureComponentsData> dataList = _emplrPayStructureComponentsDataSource.Where(x => x.EmplrPayComponent.Id.Equals(data.EmplrPayComponent.Id)).ToList();
                                if (dataList != null && dataList.Count > 0)
                                {
                                    data.EmplrEarnings = decimal.Zero;
                                    data.EmplrEntitlement = decimal.Zero;
                                }
                                else
                                {
                                    data.EmplrEarnings = decimal.Zero;
                                    data.EmplrEntitlement = decimal.Zero;
                                    _emplrPayStructureComponentsDataSource.Add(data);
                                }
                            }
                            else if (payXEle.Attribute("BaseFormula") != null)
                            {
                                bool canCalculateformula = false;
                                int basisTypeid = 0;
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))

                                    canCalculateformula = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {
                                        if (payXEle.Attribute("BasisType") != null)
                                            basisTypeid = Convert.ToInt32(payXEle.Attribute("BasisType").Value);
                                        if (basisTypeid == 1)
                                        {
                                            if (_generatePaySlipData.NetEarnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _generatePaySlipData.NetEarnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                canCalculateformula = true;
                                        }
                                        else if (basisTypeid == 2)
                                        {
                                            if (_generatePaySlipData.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _generatePaySlipData.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                canCalculateformula = true;
                                        }
                                        else if (basisTypeid == 3)
                                        {
                                            List<PayStructureComponentsData> basicPay = _payComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1)).ToList();
                                            if (basicPay != null && basicPay.Count > 0)
                                            {
                                                if (basicPay[0].Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && basicPay[0].Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    canCalculateformula = true;
                                            }
                                        }
                                    }
                                }
                                string formula = string.Empty;
                                if (canCalculateformula)
                                {
                                    string baseFormulaStr = payXEle.Attribute("BaseFormula").Value;
                                    if (baseFormulaStr.Contains("$$"))
                                    {
                                        formula = RecursiveString(baseFormulaStr, 1);
                                    }
                                    else
                                    {
                                        decimal formulaResult = 0;
                                        decimal.TryParse(baseFormulaStr, out formulaResult);
                                        formula = formulaResult.ToString();
                                    }
                                }
                                // The zero rows added under NoneedPF or NoneedESI set only
                                // EmplrEarnings; EmplrEntitlement is not assigned.
                                if (payXEle.Attribute("IsBasicPay").Value.Equals("3") && _generatePaySlipData.NoneedPF)
                                {
                                    if (canCalculateformula)
                                    {
                                        PayStructureComponentsData data = new PayStructureComponentsData(this);
                                        data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                        data.EmplrEarnings = decimal.Zero;
                                        _emplrPayStructureComponentsDataSource.Add(data);
                                    }
                                }
                                else if (payXEle.Attribute("IsBasicPay").Value.Equals("2") && _generatePaySlipData.NoneedESI)
                                {
                                    PayStructureComponentsData data = new PayStructureComponentsData(this);
                                    data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                    data.EmplrEarnings = decimal.Zero;
                                    _emplrPayStructureComponentsDataSource.Add(data);
                                }
                                else
                                {
                                    decimal amount = Evaluate(formula);
                                    PayStructureComponentsData data = new PayStructureComponentsData(this);
                                    data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                    List<PayStructureComponentsData> dataList =_emplrPayStructureComponentsDataSource.Where(x => x.EmplrPayComponent.Id.Equals(data.EmplrPayComponent.Id)).ToList();
                                    // As with deductions, an existing row takes the formula result
                                    // only while its EmplrEntitlement is still zero.
                                    if (dataList != null && dataList.Count > 0)
                                    {
                                        if (dataList[0].EmplrEntitlement == decimal.Zero)
                                        {
                                            dataList[0].EmplrEntitlement = amount;
                                            dataList[0].EmplrEarnings = amount;
                                        }
                                    }
                                    else
                                    {
                                        data.EmplrEntitlement = amount;
                                        data.EmplrEarnings = amount;
                                        _emplrPayStructureComponentsDataSource.Add(data);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An OT Emplr component stores Amount as EmplrEntitlement only and overwrites
                    // OTHoursPay.
                    PayStructureComponentsData data = new PayStructureComponentsData(this);
                    data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                    data.IsOverTimeAttendance = 1;
                    data.EmplrEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                    _emplrPayStructureComponentsDataSource.Add(data);
                    _generatePaySlipData.OTHoursPay = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                }
            }
        }

        /// <summary>
        /// Emp counterpart of DeductionsBodyFilling, with the same branch rules, writing
        /// EmpEntitlement and EmpEarnings into the Emp grid.
        /// </summary>
        private void EmpEarningsBodyFilling(XElement payXEle)
        {
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0m)
                            {
                                PayStructureComponentsData data = new PayStructureComponentsData(this);
                                data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                data.EmpEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                                data.EmpEarnings = data.EmpEntitlement;
                                _empPayStructureComponentsDataSource.Add(data);
                            }
                        }
                        else
                        {
                            if (Convert.ToInt32(payXEle.Attribute("DisableCalc").Value) == 1)
                            {
                                PayStructureComponentsData data = new PayStructureComponentsData(this);
                                data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                List<PayStructureComponentsData> dataList = _empPayStructureComponentsDataSource.Where(x => x.EmpPayComponent.Id.Equals(data.EmpPayComponent.Id)).ToList();
                                if (dataList != null && dataList.Count > 0)
                                {
                                    data.EmpEntitlement = decimal.Zero;
                                    data.EmpEarnings = decimal.Zero;
                                }
                                else
                                {
                                    data.EmpEntitlement = decimal.Zero;
                                    data.EmpEarnings = decimal.Zero;
                                    _empPayStructureComponentsDataSource.Add(data);
                                }
                            }
                            else if (payXEle.Attribute("BaseFormula") != null)
                            {
                                bool canCalculateformula = false;
                                int basisTypeid = 0;
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))

                                    canCalculateformula = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {
                                        if (payXEle.Attribute("BasisType") != null)
                                            basisTypeid = Convert.ToInt32(payXEle.Attribute("BasisType").Value);
                                        if (basisTypeid == 1)
                                        {
                                            if (_generatePaySlipData.NetEarnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _generatePaySlipData.NetEarnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                canCalculateformula = true;
                                        }
                                        else if (basisTypeid == 2)
                                        {
                                            if (_generatePaySlipData.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _generatePaySlipData.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                canCalculateformula = true;
                                        }
                                        else if (basisTypeid == 3)
                                        {
                                            List<PayStructureComponentsData> basicPay = _payComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1)).ToList();
                                            if (basicPay != null && basicPay.Count > 0)
                                            {
                                                if (basicPay[0].Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && basicPay[0].Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    canCalculateformula = true;
                                            }
                                        }
                                    }
                                }
                                string formula = string.Empty;
                                if (canCalculateformula)
                                {
                                    string baseFormulaStr = payXEle.Attribute("BaseFormula").Value;
                                    if (baseFormulaStr.Contains("$$"))
                                    {
                                        formula = RecursiveString(baseFormulaStr, 1);
                                    }
                                    else
                                    {
                                        decimal formulaResult = 0;
                                        decimal.TryParse(baseFormulaStr, out formulaResult);
                                        formula = formulaResult.ToString();
                                    }
                                }
                                // The zero rows added under NoneedPF or NoneedESI set only
                                // EmpEarnings; EmpEntitlement is not assigned.
                                if (payXEle.Attribute("IsBasicPay").Value.Equals("3") && _generatePaySlipData.NoneedPF)
                                {
                                    if (canCalculateformula)
                                    {
                                        PayStructureComponentsData data = new PayStructureComponentsData(this);
                                        data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                        data.EmpEarnings = decimal.Zero;
                                        _empPayStructureComponentsDataSource.Add(data);
                                    }
                                }
                                else if (payXEle.Attribute("IsBasicPay").Value.Equals("2") && _generatePaySlipData.NoneedESI)
                                {
                                    PayStructureComponentsData data = new PayStructureComponentsData(this);
                                    data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                    data.EmpEarnings = decimal.Zero;
                                    _empPayStructureComponentsDataSource.Add(data);
                                }
                                else
                                {
                                    decimal amount = Evaluate(formula);
                                    PayStructureComponentsData data = new PayStructureComponentsData(this);
                                    data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                    List<PayStructureComponentsData> dataList = _empPayStructureComponentsDataSource.Where(x => x.EmpPayComponent.Id.Equals(data.EmpPayComponent.Id)).ToList();
                                    // An existing row takes the formula result only while its
                                    // EmpEntitlement is still zero, so the first non-zero value is
                                    // kept.
                                    if (dataList != null && dataList.Count > 0)
                                    {
                                        if (dataList[0].EmpEntitlement == decimal.Zero)
                                        {
                                            dataList[0].EmpEntitlement = amount;
                                            dataList[0].EmpEarnings = amount;
                                        }
                                    }
                                    else
                                    {
                                        data.EmpEntitlement = amount;
                                        data.EmpEarnings = amount;
                                        _empPayStructureComponentsDataSource.Add(data);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An OT Emp component stores Amount as EmpEntitlement only and overwrites
                    // OTHoursPay.
                    PayStructureComponentsData data = new PayStructureComponentsData(this);
                    data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                    data.IsOverTimeAttendance = 1;
                    data.EmpEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                    _empPayStructureComponentsDataSource.Add(data);
                    _generatePaySlipData.OTHoursPay = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                }
            }
        }

        /// <summary>
        /// Replaces every $$id@@ token with the Amount of the first dummy row whose component Id
        /// matches, recursing until no $$ is left. For "$$12@@*0.4", with that row's Amount at
        /// 10000, the result is "10000*0.4", which Evaluate turns into 4000. An unknown Id is
        /// replaced by nothing, leaving for example "*0.4", for which Evaluate returns 0. A string
        /// with no $$ returns empty.
        /// </summary>
        public string RecursiveString(string baseFormulaStr)
        {
            string returnString = string.Empty;
            if (baseFormulaStr.Contains("$$"))
            {
                // The name is the text between the first $$ and the next @@ after it. A $$ with no
                // later @@ makes Remove throw, and a non-numeric name makes Convert.ToInt64 throw
                // once the dummy lookup holds a row.
                string variableName = baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).Remove(baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).IndexOf("@@"));
                string val = string.Empty;
                List<PayStructureComponentsData> dataList = _payComponentsDummyDataSource.Where(x => x.PayComponent.Id.Equals(Convert.ToInt64(variableName))).ToList();
                if (dataList != null && dataList.Count > 0)
                {
                    val = dataList[0].Amount.ToString();
                }
                // Replace swaps every occurrence of the same token at once, so repeated references
                // to one component are resolved in a single step.
                returnString = baseFormulaStr.Replace("$$" + variableName + "@@", val);
                if (returnString.Contains("$$"))
                {
                    returnString = RecursiveString(returnString);
                }
            }
            return returnString;
        }

        /// <summary>
        /// Same substitution as the single-argument overload, but uses the dummy row's Earnings,
        /// the prorated figure; the id argument only selects this overload. The deduction, Emplr
        /// and Emp formulas use it.
        /// </summary>
        public string RecursiveString(string baseFormulaStr, int id)
        {
            string returnString = string.Empty;
            if (baseFormulaStr.Contains("$$"))
            {
                string variableName = baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).Remove(baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).IndexOf("@@"));
                string val = string.Empty;
                List<PayStructureComponentsData> dataList = _payComponentsDummyDataSource.Where(x => x.PayComponent.Id.Equals(Convert.ToInt64(variableName))).ToList();
                if (dataList != null && dataList.Count > 0)
                {
                    val = dataList[0].Earnings.ToString();
                }
                returnString = baseFormulaStr.Replace("$$" + variableName + "@@", val);
                if (returnString.Contains("$$"))
                {
                    returnString = RecursiveString(returnString, 1);
                }
            }
            return returnString;
        }

        /// <summary>
        /// Evaluates an arithmetic expression through a DataTable computed column typed as decimal
        /// and returns the value of its single row; for example, "10000*0.4" gives 4000. Any
        /// exception, such as a syntax error in the expression, returns 0, so a bad formula yields
        /// a zero amount rather than an error.
        /// </summary>
        private static decimal Evaluate(string expression)
        {
            try
            {
                DataTable table = new DataTable();
                DataColumn col = new DataColumn("Eval", typeof(decimal), expression);
                table.Columns.Add(col);
                // A row must exist for the computed column to produce a value to read back.
                table.Rows.Add(0);
                return (decimal)table.Rows[0]["Eval"];
            }
            catch
            {
                return 0m;
            }
        }

       
        /// <summary>
        /// Returns an empty Pending element unless Hold is set. When Hold is set, it reuses the
        /// BodyPendingId loaded from a saved Pending element, or else issues the next _pendingId,
        /// so a new held payslip gets 1, then 2, within this instance. PendingItemId is the
        /// employee and PendingValue is always 1.
        /// </summary>
        public XElement GetPendingDataXElementPaySlip(PendingType pendingType)
        {
            XElement pendingXele = new XElement("Pending");
           
                if (_generatePaySlipData.Hold)
            {
                long pendingID = 0;
                if (_generatePaySlipData.BodyPendingId == 0)
                {
                    _pendingId++;
                    pendingID = _pendingId;
                }
                else
                    pendingID = _generatePaySlipData.BodyPendingId;
                
                XElement pendingRecsXele = new XElement("PendingData", new XAttribute("PendingId", pendingID),
                                              new XAttribute("MenuItemId", _menuItemId),
                                              new XAttribute("TransId", _transId),
                                              new XAttribute("RNo", 1),
                                              new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                              new XAttribute("PendingBranchId", _generatePaySlipData.Branch.Id),
                                              new XAttribute("PendingBaseId", 0),
                                              new XAttribute("PendingItemId", _generatePaySlipData.EmployeeName.Id),
                                              new XAttribute("PendingValue", 1),
                                              new XAttribute("PendingToBranchId", 0)
                                              );
                pendingXele.Add(pendingRecsXele);
            }
            return pendingXele;
        }

        /// <summary>
        /// Asks the database for the current month's days of this leave type and returns the Days
        /// attribute of the result's root element. It returns 0 when the type Id is not positive,
        /// the result is empty or Days does not parse. It also stores IsYearly on data, which
        /// GetEMPOpeningLeaves uses to choose its query, so call this method first.
        /// </summary>
        public decimal GetCurrentMonthLeaves(PayStructureComponentsData data)
        {
            decimal total;
            total = 0;
            if (data.LeaveType.Id > 0)
            {
                XElement leaves = new XElement("Leaves",
                                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EMPLOYEELEAVEAPPLY)),
                                                      new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id),
                                                    new XAttribute("LeaveTypeId", data.LeaveType.Id));
                string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGetLeaveData.ToString(), leaves, TransType.CurrentMonthLeaves.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement leavesElement = XElement.Parse(result);
                    if (leavesElement != null)
                    {
                        if(leavesElement.Attribute("Days")!= null)
                        {
                            decimal.TryParse(leavesElement.Attribute("Days").Value, out total);
                        }
                        if (leavesElement.Attribute("IsYearly") != null)
                        {
                            int yearlyLeaveTypeValue = 0;
                            int.TryParse(leavesElement.Attribute("IsYearly").Value, out yearlyLeaveTypeValue);
                            data.IsYearlyLeaveType = yearlyLeaveTypeValue;
                        }
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// Returns the opening leave balance for the selected employee, month and year, choosing
        /// the yearly query when data.IsYearlyLeaveType is positive. It returns 0 when any Id is
        /// not positive or the result is empty or not a number.
        /// </summary>
        public decimal GetEMPOpeningLeaves(PayStructureComponentsData data)
        {
            decimal total;
            total = 0;
            int intmonth = Convert.ToInt32(_generatePaySlipData.Month.Id);
            int intyear = Convert.ToInt32(_generatePaySlipData.Year.Id);
            if (data.LeaveType.Id > 0 && _generatePaySlipData.EmployeeName.Id > 0 && intmonth > 0 && intyear > 0)
            {
                // CurrentMonthDate is the last day of the selected month; for example, month 2 of
                // a leap year gives day 29. A month Id above 12 makes DaysInMonth throw.
                int days = System.DateTime.DaysInMonth(intyear,intmonth);
                DateTime currentmonthdate = new DateTime(intyear, intmonth,days);
                XElement leaves = new XElement("Leaves",
                                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PAYROLLADVANCES)),
                                                    new XAttribute("EOIMenuItemId", Convert.ToInt32(MenuItemId.EMPLOYEELEAVEAPPLY)),
                                                    new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id),
                                                    new XAttribute("MonthId", intmonth),
                                                    new XAttribute("Year", intyear),
                                                    new XAttribute("CurrentMonthDate", currentmonthdate),
                                                    new XAttribute("LeaveTypeId", data.LeaveType.Id));
                string result = string.Empty;
                if (data.IsYearlyLeaveType > 0)
                {
                    result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGetAdhockEarnings.ToString(), leaves, TransType.YearlyOpeningLeaves.ToString());
                }
                else result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGetAdhockEarnings.ToString(), leaves, TransType.ReportSubForm.ToString());
                    

                if (!string.IsNullOrEmpty(result))
                {
                    decimal.TryParse(result, out total);
                }
            }
            return total;
        }

        /// <summary>
        /// Returns the leave taken in the selected month for one leave type, or 0 when any Id is
        /// not positive or the result is empty. A non-numeric result makes Convert.ToDecimal throw.
        /// </summary>
        public decimal GetCurrentMonthLeavesTaken(long leaveTypeId)
        {
            decimal totalleaves;
            totalleaves = 0;
            int intmonth = Convert.ToInt32(_generatePaySlipData.Month.Id);
            int intyear = Convert.ToInt32(_generatePaySlipData.Year.Id);
            if (leaveTypeId > 0 && _generatePaySlipData.EmployeeName.Id > 0 && intmonth > 0 && intyear > 0)
            { 
                XElement leaves = new XElement("Leaves",
                                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EMPLOYEELEAVEAPPLY)),
                                                      new XAttribute("EmployeeId", _generatePaySlipData.EmployeeName.Id),
                                                    new XAttribute("LeaveTypeId", leaveTypeId),
                                                    new XAttribute("MonthId", intmonth),
                                                    new XAttribute("Year", intyear)

                    );

                string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_PrGetLeaveData.ToString(), leaves, TransType.CurrentMonthLeavesTaken.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    totalleaves = Convert.ToDecimal(result);
                }
            }
            return totalleaves;
        }

        #endregion
    }
}
