/*
 * Holds the state behind a pay slip screen and turns it into totals and a voucher header. The
 * constructor loads master lookup lists through ListHelper and creates empty row collections. One
 * footer object is created there and shared with the grid. The update methods roll totals up in
 * two stages: first each employee's component, deduction and loan collections are summed into that
 * employee's body row, then every body row is summed into the footer. UpdateFooterData must run
 * before UpdateNetSalary, since the CTC uses the employer and employee totals it stores. The two
 * header methods write the selected values as a Header element holding one HeaderData element.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class GeneratePaySlipViewModelNew
    {
        /// <summary>
        /// Falls back to _menuItemId when the constructor receives a zero base id.
        /// </summary>
        public int _baseMenuItemId;
        public int _menuItemId;
        /// <summary>
        /// Used twice in the single slip header: once as TransId and again as BEDAccountId. The
        /// bulk header also writes it as BEDAccountId.
        /// </summary>
        public long _transId;
        public long _pendingId;

        private DataConnHelper dch;

        /// <summary>
        /// Source of the header selections. Branch, AdvanceAccount, ContraAccount, AdvAccount,
        /// RoundoffType, Executive, PayLocation, PayStructure, Month and Year must all be set
        /// before a header is built. Their Id is read directly, so any null throws a
        /// NullReferenceException.
        /// </summary>
        public GeneratePaySlipData _generatePaySlipData;
        public PayStructureComponentsData _payStructureComponentData;
        public GeneratePaySlipFooterData _footerData;
        public GeneratePaySlipBodyData _bodyData;

        /// <summary>
        /// Holds only the one _footerData instance added in the constructor, so writing to
        /// _footerData changes the single totals row shown.
        /// </summary>
        public ObservableCollection<GeneratePaySlipFooterData> _footerDataSource;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public ObservableCollection<PayStructureComponentsData> _payeDataSource;

        public List<CommonMstData> EmployeeList;
        public List<CommonMstData> LeaveTypeList;
        public List<CommonMstData> PayStructureList;
        public List<CommonMstData> DesignationList;
        public List<CommonMstData> DepartmentList;
        public List<CommonMstData> PayComponentList;

        public ListHelper lh;


        /// <summary>
        /// These lists start out empty instead of null, so code can bind to them or enumerate them
        /// before they are filled.
        /// </summary>
        public List<CommonMstData> LeaveStructureslist=new List<CommonMstData>();
       public List<CommonMstData>  BranchList=new List<CommonMstData>();
       public List<CommonMstData>  AdvanceAccountList=new List<CommonMstData>();
       public List<CommonMstData>  PayementAccountList = new List<CommonMstData>();
       public List<CommonMstData>  PayLocationList = new List<CommonMstData>();
        public List<string> InstrumentTypesList;

        public List<MstType> MonthsList;
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();


        public ObservableCollection<GeneratePaySlipBodyData> _bodyDataSource;
        public List<CommonMstData> PayMonthsList;
        public decimal _editOTHours=0;
        public List<CommonMstData> YearsList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();

        bool _editMode = false;

        /// <summary>
        /// Sets the menu ids first, then creates the helpers, the data objects and the lookup
        /// lists, then the empty collections. The footer row is added and the years are filled
        /// last.
        /// </summary>
        public GeneratePaySlipViewModelNew(int  baseMenuItemId, int menuItemId)
        {

            // Zero means no base menu was given. For example, (0, 45) gives a base id of 45, while
            // (12, 45) keeps 12.
            if (baseMenuItemId == 0)
                _baseMenuItemId = menuItemId;
            else
                _baseMenuItemId = baseMenuItemId;

            _menuItemId = menuItemId;

            lh = new ListHelper();
            dch = new DataConnHelper();
            _generatePaySlipData = new GeneratePaySlipData();
            EmployeeList = new List<CommonMstData>();
            LeaveTypeList = new List<CommonMstData>();
            _payStructureComponentData = new PayStructureComponentsData();
            // The body data object gets a reference to this view model.
            _bodyData = new GeneratePaySlipBodyData(this);
            _footerData = new GeneratePaySlipFooterData();
            PayStructureList = new List<CommonMstData>();
            DesignationList = new List<CommonMstData>();
            DepartmentList = new List<CommonMstData>();
            DepartmentList = lh.GetCommonMstDataList(MstTypeId.R1PayDepartment);
            DesignationList = lh.GetCommonMstDataList(MstTypeId.R1PayDesignation);
            PayComponentList = lh.GetCommonMstDataList(MstTypeId.R1DPayComponent);
            EmployeeList = lh.GetCommonMstDataList(MstTypeId.R1PaySearchEmployee);
            PayStructureList = lh.GetCommonMstDataList(MstTypeId.R1PayStructure);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.PaymentSearchExecutive);
            LeaveStructureslist=lh.GetCommonMstDataList(MstTypeId.R1PayLeaveStructure);
            PayLocationList = lh.GetCommonMstDataList(MstTypeId.R1PayLocation);
            MonthsList = new List<MstType>();
            _payeDataSource = new ObservableCollection<PayStructureComponentsData>();
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _bodyDataSource = new ObservableCollection<GeneratePaySlipBodyData>();
            _footerDataSource = new ObservableCollection<GeneratePaySlipFooterData>();
            // The shared footer is added here once, so the grid always has exactly one totals row,
            // even before any body row exists.
            _footerDataSource.Add(_footerData);     
            GetYerasList();
        }
        /// <summary>
        /// Appends 14 entries for the years 2017 to 2030 inclusive, with Id and Name both set to
        /// the year, for example Id 2024 and Name "2024". The list is not cleared first, and in
        /// this class only the constructor calls it.
        /// </summary>
        void GetYerasList()
        {
            for(int i=2017;i<=2030;i++)
            {
                CommonMstData _tempCommonMstData = new CommonMstData();
                _tempCommonMstData.Name = Convert.ToString(i);
                _tempCommonMstData.Id = i;
                YearsList.Add(_tempCommonMstData);
            }
        }

        /// <summary>
        /// Only the rows are removed. The footer keeps its old totals until UpdateBodyFooterData
        /// runs again.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
        }

        /// <summary>
        /// Resets the loan and advance amounts, remarks and voucher fields. Branch, month, year,
        /// accounts and the other selections stay as they are.
        /// </summary>
        public void ClearingTextFields()
        {
            _generatePaySlipData.TotalLoanAmount = 0;
            _generatePaySlipData.PaidLoanAmount = 0;
            _generatePaySlipData.RemainLoanAmount = 0;
            _generatePaySlipData.TotalAdvanceAmount = 0;
            _generatePaySlipData.PaidAdvanceAmount =0;
            _generatePaySlipData.RemainAdvanceAmount = 0;
            _generatePaySlipData.Remarks = string.Empty;
            _generatePaySlipData.VoucherSeries = string.Empty;
            _generatePaySlipData.VoucherNo = 0;
        }

        /// <summary>
        /// The parameter hides the _bodyData field, so every write here goes to the row passed in.
        /// It sums the row's three component collections into its PayFooterData and copies the
        /// totals onto the row. For example, component earnings of 1000 and 500 give Earnings of
        /// 1500 and a row NetEarnings of 1500. An empty collection sums to 0.
        /// </summary>
        public void UpdateFooterData(GeneratePaySlipBodyData _bodyData)
        {
            _bodyData.PayFooterData.Amount = _bodyData.PayStructureComponentsDataSource.Sum(x => x.Amount);
            _bodyData.PayFooterData.Earnings = _bodyData.PayStructureComponentsDataSource.Sum(x => x.Earnings);           

            _bodyData.Amount = _bodyData.PayFooterData.Amount;
            _bodyData.NetEarnings = _bodyData.PayFooterData.Earnings;

            // Employer and employee shares come from their own collections, separate from the main
            // component list above.
            _bodyData.PayFooterData.EmplrEntitlement = _bodyData.EmplrPayStructureComponentsDataSource.Sum(x => x.EmplrEntitlement);
            _bodyData.PayFooterData.EmplrEarnings = _bodyData.EmplrPayStructureComponentsDataSource.Sum(x => x.EmplrEarnings);
            _bodyData.EmplrTEarnings = _bodyData.PayFooterData.EmplrEarnings; // to load in grid

            _bodyData.PayFooterData.EmpEntitlement = _bodyData.EmpPayStructureComponentsDataSource.Sum(x => x.EmpEntitlement);
            _bodyData.PayFooterData.EmpEarnings = _bodyData.EmpPayStructureComponentsDataSource.Sum(x => x.EmpEarnings);
            _bodyData.EmpTEarnings = _bodyData.PayFooterData.EmpEarnings; // to load in grid

        }

        /// <summary>
        /// The deductions total goes to both DeductionAmount and NetDeductions on the row.
        /// DeductionEntitlement is kept only in the deductions footer.
        /// </summary>
        public void UpdateFooterDataForDeductions(GeneratePaySlipBodyData _bodyData)
        {            
            _bodyData.DeductionsFooterData.DeductionAmount = _bodyData.GeneratePaySilpDeductionsDataSource.Sum(x => x.DeductionAmount);
            _bodyData.DeductionsFooterData.DeductionEntitlement = _bodyData.GeneratePaySilpDeductionsDataSource.Sum(x => x.DeductionEntitlement);

            _bodyData.DeductionAmount = _bodyData.DeductionsFooterData.DeductionAmount;
            _bodyData.NetDeductions = _bodyData.DeductionsFooterData.DeductionAmount;
        }     

        /// <summary>
        /// Computes the net salary from the row's collections. The CTC comes from GrossSalary plus
        /// the employer and employee totals saved earlier by UpdateFooterData.
        /// </summary>
        public void UpdateNetSalary(GeneratePaySlipBodyData data)
        {


            // Both per-month figures are summed from the same loans collection, each from its own
            // field.
            data.LoanAmountPerMonth = data._loansDataSource.Sum(x => x.LoanAmountPerMonth);
            data.AdvanceAmountPerMonth = data._loansDataSource.Sum(x => x.AdvanceAmountPerMonth);
            // Sums the earnings and deductions collections again instead of reading the row's
            // NetEarnings or NetDeductions, so the result holds even if the footer methods have
            // not run.
            decimal netEarnings = data.PayStructureComponentsDataSource.Sum(x => x.Earnings) - data.GeneratePaySilpDeductionsDataSource.Sum(x => x.DeductionAmount);
            decimal loanPlusAdvance = data.LoanAmountPerMonth + data.AdvanceAmountPerMonth;            
            // For example, earnings 20000, deductions 1800, loan 1000 and advance 500 give 20000 -
            // 1800 - 1500 = 16700.
            data.NetSalary = netEarnings - loanPlusAdvance;

            // EmplrTEarnings and EmpTEarnings are whatever UpdateFooterData last stored, so the
            // CTC is stale if that method has not run. For example, 20000 + 2400 + 1800 = 24200.
            decimal _tctc = data.GrossSalary + data.EmplrTEarnings + data.EmpTEarnings;
            data.CTC = _tctc;
        }

        /// <summary>
        /// Sums each field across all body rows into the shared footer, which updates the grid's
        /// single totals row. With no rows, every total becomes 0.
        /// </summary>
        public void UpdateBodyFooterData()
        {
            _footerData.WorkingDays = _bodyDataSource.Sum(x => x.WorkingDays);
            _footerData.MonthWorkingDays = _bodyDataSource.Sum(x => x.MonthWorkingDays);
            _footerData.Leaves = _bodyDataSource.Sum(x => x.Leaves);
            _footerData.AdjustedLeaves = _bodyDataSource.Sum(x => x.AdjustedLeaves);
            _footerData.LOPDays = _bodyDataSource.Sum(x => x.LOPDays); 
            _footerData.PaidDays = _bodyDataSource.Sum(x => x.PaidDays);
            _footerData.OTHoursPay = _bodyDataSource.Sum(x => x.OTHoursPay);
            _footerData.OTHours = _bodyDataSource.Sum(x => x.OTHours);
            _footerData.GrossSalary = _bodyDataSource.Sum(x => x.GrossSalary);
            _footerData.ActualSalary = _bodyDataSource.Sum(x => x.ActualSalary);
            // The footer's loan and advance totals use each row's per-month amounts, which
            // UpdateNetSalary sets.
            _footerData.LoanAmount = _bodyDataSource.Sum(x => x.LoanAmountPerMonth);
            _footerData.AdvanceAmount = _bodyDataSource.Sum(x => x.AdvanceAmountPerMonth);
            _footerData.NetSalary = _bodyDataSource.Sum(x => x.NetSalary);
            _footerData.NetEarnings = _bodyDataSource.Sum(x => x.NetEarnings);
            _footerData.NetDeductions = _bodyDataSource.Sum(x => x.NetDeductions);
            // FinalSalary is summed as each row holds it; it is not computed in this class.
            _footerData.FinalSalary=_bodyDataSource.Sum(x=>x.FinalSalary);
            _footerData.EmplrTEarnings = _bodyDataSource.Sum(x => x.EmplrTEarnings);
            _footerData.EmpTEarnings = _bodyDataSource.Sum(x => x.EmpTEarnings);
            _footerData.CTC = _bodyDataSource.Sum(x => x.CTC);
        }

        /// <summary>
        /// Builds the header for a single slip using this screen's _menuItemId and _transId. Pay
        /// slip values travel in general voucher attributes. PayLocation goes in ProjectId and
        /// PayStructure in PriceListId. Month and Year go in Broker and Waybill. Import and
        /// ExclusiveAttendence are converted to int and go in TaxTypeId and TransporterId.
        /// </summary>
        public XElement GetHeaderDataXElementForGeneratePayslip()
        {

            XElement xElementDoc = new XElement("Header");

            // Date comes from DateAsString. DueDate and LRDate use today's local date as
            // yyyy-MM-dd, and RefBillDate and BRSClearDate use the session's default date.
            XElement xElement = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("Date", _generatePaySlipData.DateAsString),
                                                            new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("BranchId", _generatePaySlipData.Branch.Id),
                                                            new XAttribute("LocationId", 0),
                                                            new XAttribute("AccountId", _generatePaySlipData.AdvanceAccount.Id),
                                                            new XAttribute("ContraAccountId", _generatePaySlipData.ContraAccount.Id),
                                                            new XAttribute("VATAccountId", _generatePaySlipData.AdvAccount.Id),
                                                            new XAttribute("RoundoffAccountId", _generatePaySlipData.RoundoffType.Id),
                                                            new XAttribute("VoucherTypeId", 0),
                                                            new XAttribute("ExecutiveId",_generatePaySlipData.Executive.Id),
                                                            new XAttribute("DepartmentId",0),
                        new XAttribute("DivisionId",0),
                        new XAttribute("ProjectId",_generatePaySlipData.PayLocation.Id),
                        new XAttribute("ProfitCentreId",0),
                        new XAttribute("CostCentreId",0),
                        new XAttribute("WarehouseId",0),
                        new XAttribute("AreaId",0),
                        new XAttribute("BeatId",0),
                        new XAttribute("RouteId",0),
                        new XAttribute("TaxTypeId",Convert.ToInt32(_generatePaySlipData.Import)),
                        new XAttribute("PriceListId",_generatePaySlipData.PayStructure.Id),
                        new XAttribute("AgentId",0),
                        new XAttribute("TransporterId",Convert.ToInt32(_generatePaySlipData.ExclusiveAttendence)),
                        new XAttribute("OrderVNoId",0),
                        new XAttribute("MRVNoId",0),
                        new XAttribute("RefBillNo",string.Empty),
                        new XAttribute("RefBillDate",LoginUserSession._defaultDate),
                        new XAttribute("LRNo", string.Empty),
                                                            new XAttribute("LRDate",System.DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Remarks",_generatePaySlipData.Remarks),
                        new XAttribute("CSTAccountId",0),
                        new XAttribute("TaxClassId",0),
                        new XAttribute("ServiceTaxAccountId",0),
                        new XAttribute("BEDAccountId",_transId),
                        new XAttribute("EdCessAccountId",0),
                        new XAttribute("SHEdCessAccountId",0),
                        new XAttribute("Broker",_generatePaySlipData.Month.Id),
                        new XAttribute("Waybill",_generatePaySlipData.Year.Id),
                        new XAttribute("Vehicle",string.Empty),
                        new XAttribute("Driver",string.Empty),
                        new XAttribute("CurrencyId",0),
                        new XAttribute("ExchangeRateTypeId",0),
                        new XAttribute("ExchangeRate",0m),
                        new XAttribute("BinId",0),
                                                            new XAttribute("BRSStatus", string.Empty),
                                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                                            );

            // The result is a Header root with exactly one HeaderData child.
            xElementDoc.Add(xElement);
            return xElementDoc;
        }

        /// <summary>
        /// Bulk overload. The menu id is fixed to the bulk pay slip entry and TransId comes from
        /// the row's BulkTransId. Every other attribute is read from the shared
        /// _generatePaySlipData, so all rows in a bulk run share the same header selections.
        /// </summary>
        public XElement GetHeaderDataXElementForGeneratePayslip(GeneratePaySlipBodyData data)
        {

            XElement xElementDoc = new XElement("Header");

            // The enum value is converted to int so the attribute holds its number, matching the
            // int written by the single slip header.
            XElement xElement = new XElement("HeaderData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PaymentBulkGenaratePaySlip)),
                                                            new XAttribute("TransId", data.BulkTransId),
                                                            new XAttribute("Date", _generatePaySlipData.DateAsString),
                                                            new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("BranchId", _generatePaySlipData.Branch.Id),
                                                            new XAttribute("LocationId", 0),
                                                            new XAttribute("AccountId", _generatePaySlipData.AdvanceAccount.Id),
                                                            new XAttribute("ContraAccountId", _generatePaySlipData.ContraAccount.Id),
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
                        new XAttribute("TaxTypeId", Convert.ToInt32(_generatePaySlipData.Import)),
                        new XAttribute("PriceListId", _generatePaySlipData.PayStructure.Id),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", Convert.ToInt32(_generatePaySlipData.ExclusiveAttendence)),
                        new XAttribute("OrderVNoId", 0),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", string.Empty),
                        new XAttribute("RefBillDate", LoginUserSession._defaultDate),
                        new XAttribute("LRNo", string.Empty),
                                                            new XAttribute("LRDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Remarks", _generatePaySlipData.Remarks),
                        new XAttribute("CSTAccountId", 0),
                        new XAttribute("TaxClassId", 0),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", _transId),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", _generatePaySlipData.Month.Id),
                        new XAttribute("Waybill", _generatePaySlipData.Year.Id),
                        new XAttribute("Vehicle", string.Empty),
                        new XAttribute("Driver", string.Empty),
                        new XAttribute("CurrencyId", 0),
                        new XAttribute("ExchangeRateTypeId", 0),
                        new XAttribute("ExchangeRate", 0m),
                        new XAttribute("BinId", 0),
                                                            new XAttribute("BRSStatus", string.Empty),
                                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                                            );

            // The output has the same shape as the single slip header, so code that reads it can
            // handle either one.
            xElementDoc.Add(xElement);
            return xElementDoc;
        }
    }
}
