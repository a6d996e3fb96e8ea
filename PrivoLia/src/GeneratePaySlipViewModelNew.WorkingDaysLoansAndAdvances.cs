/*
 * Fills a payslip body from XML strings returned by GetResultFromDataBase, then works out the day
 * counts and amounts that pay depends on. Each request is an XElement whose attribute names come
 * from enum names. Each reply is parsed child by child into fields or row collections on
 * GeneratePaySlipBodyData. Shared state comes from _generatePaySlipData (selected month, year, pay
 * location and days in month) and from _baseMenuItemId, which picks between per-employee and
 * page-level day totals. CalculateLOPDays sets LOPDays, which CalculateEarningsBasedOnWorkingDays
 * adds to NADays to prorate each component; the loan methods clear _loansDataSource while the
 * advance methods only append, so call order decides which rows are kept.
 */
using PrivoLia.PayRollModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Xml.Linq;
using transData = TalleTor.LandevelEnums.XMLATTRIBUTE;
using transType = TalleTor.LandevelEnums.XMLATTRIBUTE;
using xmlKeyWords = TalleTor.LandevelEnums.XMLATTRIBUTE;
using xmlKeyValues = TalleTor.LandevelEnums.XMLATTRIBUTE;

namespace PrivoLia
{
    public partial class GeneratePaySlipViewModelNew
    {
        /// <summary>
        /// Each child named BillsAdjusmentData becomes one BillsAdjustmentsData row appended to
        /// _billsAdjustmentsDataSource, and other children are skipped. The collection is not
        /// cleared here, so a second call adds its rows after the first call's rows. A missing
        /// attribute leaves the row's default value, while a present but non-numeric value makes
        /// the Convert call throw FormatException.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            foreach (XElement xEle in billsAdjustmentsXEle.Elements())
            {
                if (xEle.Name.ToString() == transType.BillsAdjusmentData.ToString())
                {
                    // Each row gets its own new BillsAdjustmentsViewModel rather than sharing one
                    // instance.
                    BillsAdjustmentsData billsAdjustmentsData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    if (xEle.Attribute(transData.PendingId.ToString()) != null)
                        billsAdjustmentsData.PendingId = Convert.ToInt64(xEle.Attribute(transData.PendingId.ToString()).Value);
                    if (xEle.Attribute(transData.Date.ToString()) != null)
                        billsAdjustmentsData.Date = (xEle.Attribute(transData.Date.ToString()).Value).ToString();
                    if (xEle.Attribute(transData.VoucherNo.ToString()) != null)
                        billsAdjustmentsData.VoucherNo = xEle.Attribute(transData.VoucherNo.ToString()).Value;
                    if (xEle.Attribute(transData.AgainstTransId.ToString()) != null)
                        billsAdjustmentsData.AgainstTransId = Convert.ToInt64(xEle.Attribute(transData.AgainstTransId.ToString()).Value);
                    if (xEle.Attribute("RefBillDate") != null)
                        billsAdjustmentsData.RefBillDate = xEle.Attribute("RefBillDate").Value;
                    if (xEle.Attribute("RefBillNo") != null)
                        billsAdjustmentsData.RefBillNo = xEle.Attribute("RefBillNo").Value;
                    if (xEle.Attribute(transData.PendingRaised.ToString()) != null)
                        billsAdjustmentsData.PendingRaised = Convert.ToDecimal(xEle.Attribute(transData.PendingRaised.ToString()).Value);
                    if (xEle.Attribute(transData.Balance.ToString()) != null)
                        billsAdjustmentsData.Balance = Convert.ToDecimal(xEle.Attribute(transData.Balance.ToString()).Value);
                    // The AmountAdjust attribute is stored in Adjustments, not in a property of
                    // the same name.
                    if (xEle.Attribute(transData.AmountAdjust.ToString()) != null)
                        billsAdjustmentsData.Adjustments = Convert.ToDecimal(xEle.Attribute(transData.AmountAdjust.ToString()).Value);
                    _billsAdjustmentsDataSource.Add(billsAdjustmentsData);
                }
            }
        }
        /// <summary>
        /// Replaces the body's leave rows with one row per LeavesAdjusmentData child. All rows
        /// share one PayrollLeavesAdjustmentViewModel that carries the employee id and the selected
        /// year, so EmployeeName must be set before the call.
        /// </summary>
        private void LeavesAdjustmentFillingValues(XElement leavesAdjustmentsXEle, GeneratePaySlipBodyData _bodyData)
        {
            // Because the rows are cleared first, an element with no matching children leaves the
            // body with no leave rows. CalculateAdjustedLeaves then gives AdjustedLeaves of 0, and
            // CalculateLOPDays gives only LOPLeaves.
            _bodyData.LeavesAdjustmentsDataSource.Clear();
            PayrollLeavesAdjustmentViewModel leavesAdjusment = new PayrollLeavesAdjustmentViewModel();
            leavesAdjusment._employeeId = _bodyData.EmployeeName.Id;
            leavesAdjusment._year = _generatePaySlipData.Date.Year;
            foreach (XElement xEle in leavesAdjustmentsXEle.Elements())
            {
                if (xEle.Name.ToString() == transType.LeavesAdjusmentData.ToString())
                {
                    PayrollLeavesAdjustmentsData data = new PayrollLeavesAdjustmentsData(leavesAdjusment);
                    // AgainstTransId2 holds the master id used to look up the leave type, and
                    // PaidAmount holds the number of leaves taken.
                    if (xEle.Attribute(transData.AgainstTransId2.ToString()) != null)
                        data.LeavesType = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute(transData.AgainstTransId2.ToString()).Value);
                    if (xEle.Attribute(transData.PaidAmount.ToString()) != null)
                        data.LeavesTaken = Convert.ToDecimal(xEle.Attribute(transData.PaidAmount.ToString()).Value);
                    _bodyData.LeavesAdjustmentsDataSource.Add(data);
                }
            }
        }
        /// <summary>
        /// Does nothing unless an employee with a positive id is selected. Otherwise it sets
        /// EmployeeType, then reads the employee master reply. Department, designation and leave
        /// structure ids are mapped to entries of DepartmentList, DesignationList and
        /// LeaveStructureslist, and salary, bank and statutory numbers are copied over.
        /// </summary>
        private void GetEmployeeProfessionalData(GeneratePaySlipBodyData data)
        {
            if (data.EmployeeName != null && data.EmployeeName.Id > 0)
            {
                data.EmployeeType = GetEmployeeType(data.EmployeeName.Id, Convert.ToInt32(MstTypeId.Employee));
                XElement xele_Emp = new XElement(transType.EmployeeInfo.ToString(),
                                                     new XAttribute(transData.MenuItemId.ToString(), Convert.ToInt32(MstTypeId.Employee)),
                                                     new XAttribute(xmlKeyWords.EmployeeId.ToString(), data.EmployeeName.Id)
                                                     );
                var conn = new DataConnHelper();
                // The request carries the employee master type as MenuItemId and the employee id;
                // the FillFromMst transaction type selects what the procedure returns.
                var res = conn.GetResultFromDataBase(SPName.PRC_POfMstCommon_Info.ToString(), xele_Emp, TransType.FillFromMst.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    XElement xeleres = XElement.Parse(res);
                    if (xeleres != null)
                    {
                        // Children are handled in order and the working-day lookup runs once per
                        // child, so with several children the last child's values win. A child
                        // without FromDate uses whatever JoiningDate the body already held.
                        foreach (XElement xEle in xeleres.Elements())
                        {
                            if (xEle.Attribute(transData.DepartmentId.ToString()) != null)
                                data.Department = lh.GetCommonMstDataByGivenList(xEle.Attribute(transData.DepartmentId.ToString()).Value, DepartmentList);
                            if (xEle.Attribute(transData.DesignationId.ToString()) != null)
                                data.Designation = lh.GetCommonMstDataByGivenList(xEle.Attribute(transData.DesignationId.ToString()).Value, DesignationList);
                            if (xEle.Attribute(transData.LeaveStructureId.ToString()) != null)
                                data.LeaveStructure = lh.GetCommonMstDataByGivenList(xEle.Attribute(transData.LeaveStructureId.ToString()).Value, LeaveStructureslist);
                            if (xEle.Attribute(transData.FromDate.ToString()) != null)
                            {
                                data.JoiningDate = Convert.ToDateTime(xEle.Attribute(transData.FromDate.ToString()).Value);
                                data.FromDate = data.JoiningDate.ToShortDateString();
                            }
                            if (xEle.Attribute(transData.Amount.ToString()) != null)
                            {
                                // Gross salary also seeds ActualSalary, so both start equal until
                                // other code changes one of them.
                                data.GrossSalary = Convert.ToDecimal(xEle.Attribute(transData.Amount.ToString()).Value);
                                data.ActualSalary = data.GrossSalary;
                            }
                            if (xEle.Attribute(transData.BankName.ToString()) != null)
                                data.BankName = xEle.Attribute(transData.BankName.ToString()).Value;
                            if (xEle.Attribute(transData.AccountNo.ToString()) != null)
                                data.AccountNo = xEle.Attribute(transData.AccountNo.ToString()).Value;
                            if (xEle.Attribute(transData.ESINo.ToString()) != null)
                                data.ESINo = xEle.Attribute(transData.ESINo.ToString()).Value;
                            if (xEle.Attribute(transData.PANNo.ToString()) != null)
                                data.PANNo = xEle.Attribute(transData.PANNo.ToString()).Value;
                            if (xEle.Attribute(transData.UAN.ToString()) != null)
                                data.UAN = xEle.Attribute(transData.UAN.ToString()).Value;
                            if (xEle.Attribute("PFNo") != null)
                                data.PFNumber = xEle.Attribute("PFNo").Value;
                            // The flag arrives as an integer string: "1" or any other nonzero
                            // number gives true and "0" gives false. A value like "true" throws,
                            // because it goes through Convert.ToInt32 first.
                            if (xEle.Attribute(transData.NoneedPF.ToString()) != null)
                                data.NoneedPF = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute(transData.NoneedPF.ToString()).Value));
                            if (xEle.Attribute(transData.NoneedESI.ToString()) != null)
                                data.NoneedESI = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute(transData.NoneedESI.ToString()).Value));
                            // Must come after JoiningDate is assigned above, because the
                            // working-day branch is chosen by comparing the joining date with the
                            // selected month and year.
                            GetEmployeeWorkingDaysByJoinDate(data);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Chooses how WorkingDays is found. If the employee joined in the selected year and month,
        /// WorkingDays and NADays both come from PRC_BLCheckWorkingDay for that employee. Otherwise
        /// only WorkingDays is set, from the pay-location count, and NADays is left as it was.
        /// Example: with March 2024 selected, a joining date of 15 March 2024 goes to the
        /// procedure, while 15 February 2024 goes to GetNoOfWorkingDaysOfSelectedMonth.
        /// </summary>
        public void GetEmployeeWorkingDaysByJoinDate(GeneratePaySlipBodyData data)
        {
            if (_generatePaySlipData.Date.Year == data.JoiningDate.Year)
            {
                // This matches only when Month.Id equals the calendar month number (1 to 12) of
                // the joining date.
                if (_generatePaySlipData.Month.Id == data.JoiningDate.Month)
                {
                    XElement xeleEmp = new XElement(transType.EmployeeInfo.ToString(),
                                                      new XAttribute(transData.MenuItemId.ToString(), Convert.ToInt32(MenuItemId.PaySlip_Payroll)),
                                                      new XAttribute(xmlKeyWords.EmployeeId.ToString(), data.EmployeeName.Id),
                                                      new XAttribute(xmlKeyValues.Year.ToString(), _generatePaySlipData.Date.Year),
                                                      new XAttribute(transData.MonthId.ToString(), _generatePaySlipData.Month.Id)
                                                      );
                    // The same request element is sent twice with different transaction types,
                    // once for working days and once for NA days. Each reply must be a decimal
                    // string or Convert.ToDecimal throws, and an empty reply leaves the field
                    // unchanged.
                    var result = dch.GetResultFromDataBase(SPName.PRC_BLCheckWorkingDay.ToString(), xeleEmp, TransType.GetEmployeeWorkingDays.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        data.WorkingDays = Convert.ToDecimal(result);//NoofWorkingDaysInMonth
                    }
                    string res = dch.GetResultFromDataBase(SPName.PRC_BLCheckWorkingDay.ToString(), xeleEmp, TransType.GetEmployeeNADays.ToString());
                    if (!string.IsNullOrEmpty(res))
                    {
                        data.NADays = Convert.ToDecimal(res);
                    }
                }
                else
                {
                    // On the payslip release screen each body row carries its own
                    // TotalNoofDaysInaMonth, so the per-employee total is passed. Other screens
                    // use the single total for the selected month.
                    if (_baseMenuItemId == Convert.ToInt32(MenuItemId.MngPaySlipRelease))
                    {
                        data.WorkingDays = GetNoOfWorkingDaysOfSelectedMonth(data.TotalNoofDaysInaMonth);//Relesable month and year
                    }
                    else
                    {
                        data.WorkingDays = GetNoOfWorkingDaysOfSelectedMonth(_generatePaySlipData.TotalNoofDaysInaMonth);
                    }
                }
            }
            else
            {
                if (_baseMenuItemId == Convert.ToInt32(MenuItemId.MngPaySlipRelease))
                {
                    data.WorkingDays = GetNoOfWorkingDaysOfSelectedMonth(data.TotalNoofDaysInaMonth);//Relesable month and year
                }
                else
                {
                    data.WorkingDays = GetNoOfWorkingDaysOfSelectedMonth(_generatePaySlipData.TotalNoofDaysInaMonth);
                }
            }
        }
        /// <summary>
        /// Returns 0 when no month is selected (Month.Id not positive) or when the reply is empty.
        /// The request sends the month, the given total day count, the year and the pay location,
        /// so PayLocation must be non-null once a month is selected.
        /// </summary>
        public decimal GetNoOfWorkingDaysOfSelectedMonth(decimal totalNoofDays)
        {
            decimal result = 0M; //NoofWorkingDaysInMonth
            if (_generatePaySlipData.Month.Id > 0)
            {
                XElement xEle = new XElement(transType.Leaves.ToString(),
                                                    new XAttribute(transData.MonthId.ToString(), _generatePaySlipData.Month.Id),
                                                    new XAttribute(transData.TotalNoofDays.ToString(), totalNoofDays),
                                                    new XAttribute(xmlKeyValues.Year.ToString(), _generatePaySlipData.Date.Year),
                                                    new XAttribute(transData.PayLocationId.ToString(), _generatePaySlipData.PayLocation.Id)
                                                    );
                var res = dch.GetResultFromDataBase(SPName.PRC_POfMstCommon_Info.ToString(), xEle, TransType.GetNoOfWorkingDays.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    result = Convert.ToDecimal(res);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns true when the reply is empty or exactly "0", and false for any other reply such
        /// as "1". The Month attribute is given the Month object itself, so its string form is sent
        /// rather than Month.Id.
        /// </summary>
        public bool GetEmployeePayslipValidation(GeneratePaySlipBodyData data)
        {
            XElement xEle = new XElement(transType.EmployeeInfo.ToString(),
                                                new XAttribute(transData.MenuItemId.ToString(), _menuItemId),
                                                 new XAttribute(transData.TransId.ToString(), _transId),
                                                 new XAttribute(xmlKeyWords.EmployeeId.ToString(), data.EmployeeName.Id),
                                                 new XAttribute(transData.Month.ToString(), _generatePaySlipData.Month),
                                                 new XAttribute(transData.Year.ToString(), _generatePaySlipData.Date.Year)
                                                 );
            var res = dch.GetResultFromDataBase(SPName.PRC_FIMenuItemCriteria.ToString(), xEle, TransType.Verify.ToString());
            if (!string.IsNullOrEmpty(res))
            {
                if (res == "0")
                    return true;
                else
                    return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Prorates each non-overtime component as Earnings = Amount - Amount * (LOPDays + NADays)
        /// / total days. Example: Amount 30000 with LOPDays 2, NADays 1 and 30 days gives 30000 -
        /// 30000 * 3 / 30 = 27000. Components whose IsOverTimeAttendance is not 0 keep their
        /// current Earnings. When the relevant total is 0 nothing changes, which also prevents a
        /// division by zero.
        /// </summary>
        public void CalculateEarningsBasedOnWorkingDays(GeneratePaySlipBodyData _bodyData)
        {
            if (_bodyData.PayStructureComponentsDataSource.Count() > 0)
            {
                foreach (PayStructureComponentsData earn in _bodyData.PayStructureComponentsDataSource)
                {
                    // The release screen divides by the employee's own month length; other screens
                    // divide by the page-level month length.
                    if (_baseMenuItemId == Convert.ToInt32(MenuItemId.MngPaySlipRelease))
                    {
                        if (_bodyData.TotalNoofDaysInaMonth > 0)//Earnings should be calculated based on Non Attendance days in ECP
                        {
                            if (earn.IsOverTimeAttendance == 0)
                                earn.Earnings = earn.Amount - ((earn.Amount * (_bodyData.LOPDays + _bodyData.NADays)) / _bodyData.TotalNoofDaysInaMonth);
                        }
                    }
                    else
                    {
                        if (_generatePaySlipData.TotalNoofDaysInaMonth > 0)//Earnings should be calculated based on Non Attendance days in ECP
                        {
                            if (earn.IsOverTimeAttendance == 0)
                                earn.Earnings = earn.Amount - ((earn.Amount * (_bodyData.LOPDays + _bodyData.NADays)) / _generatePaySlipData.TotalNoofDaysInaMonth);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Calls FeeComponentsBodyFilling only when the month length, chosen by screen as in the
        /// earnings method, is positive; otherwise deductions are left untouched.
        /// </summary>
        public void CalculateDeductionsBasedOnBasicPay(GeneratePaySlipBodyData generatePaySlipBodyData)
        {
            if (_baseMenuItemId == Convert.ToInt32(MenuItemId.MngPaySlipRelease))
            {
                if (generatePaySlipBodyData.TotalNoofDaysInaMonth > 0)
                {
                    this.FeeComponentsBodyFilling(generatePaySlipBodyData);
                }
            }
            else
            {
                if (_generatePaySlipData.TotalNoofDaysInaMonth > 0)
                {
                    this.FeeComponentsBodyFilling(generatePaySlipBodyData);
                }
            }
        }
        /// <summary>
        /// AdjustedLeaves is the sum of TotAvaLeaves over all leave rows, or 0 when the collection
        /// is null or empty.
        /// </summary>
        public void CalculateAdjustedLeaves(GeneratePaySlipBodyData data)
        {
            if (data.LeavesAdjustmentsDataSource != null && data.LeavesAdjustmentsDataSource.Count() > 0)
            {
                data.AdjustedLeaves = data.LeavesAdjustmentsDataSource.Sum(x => x.TotAvaLeaves);
            }
            else
            {
                data.AdjustedLeaves = 0;
            }
        }
        /// <summary>
        /// LOP days are the leaves taken beyond those available, counted per leave type, plus
        /// LOPLeaves. Example: Casual taken 5 with 3 available adds 2, Sick taken 1 with 4
        /// available adds nothing, and LOPLeaves 1 makes LOPDays 3. This overwrites any LOPDays set
        /// by GetLOPDaysOfSelectedMonth, and it expects LeavesAdjustmentsDataSource to be non-null.
        /// </summary>
        public void CalculateLOPDays(GeneratePaySlipBodyData payslipData)
        {
            decimal lop = 0;
            foreach (PayrollLeavesAdjustmentsData data in payslipData.LeavesAdjustmentsDataSource)
            {
                if (data.LeavesTaken > data.TotAvaLeaves)
                {
                    lop += (data.LeavesTaken - data.TotAvaLeaves);
                }
            }
            payslipData.LOPDays = lop + payslipData.LOPLeaves;
        }
        /// <summary>
        /// Runs only when loans and advances are enabled and both month and year are selected. Each
        /// child of the reply adds an advance row to _loansDataSource without clearing it, so rows
        /// from an earlier loan call are kept. The month's installment arrives in the ExchangeRate
        /// attribute.
        /// </summary>
        public void GetAdvanceAmountOfSelectedMonth(GeneratePaySlipBodyData data)
        {
            if (LoginUserOptions.EnableLoansAndAdvances)
            {
                if (_generatePaySlipData.Month != null && _generatePaySlipData.Month.Id > 0 && _generatePaySlipData.Year != null && _generatePaySlipData.Year.Id > 0)
                {
                    // Passing PayslipAdvance as the menu item id makes
                    // GetPandingAmountOfSelectedMonth build the request for advance rows instead
                    // of loan rows.
                    XElement xele = GetPandingAmountOfSelectedMonth(Convert.ToInt32(MenuItemId.PayslipAdvance), data);
                    string res = dch.GetResultFromDataBase(SPName.PRC_POfMstCommon_Info.ToString(), xele, TransType.GetLoansAmountDetails.ToString());
                    if (!string.IsNullOrEmpty(res))
                    {
                        XElement xeleres = XElement.Parse(res);
                        foreach (XElement xEle in xeleres.Elements())
                        {
                            PayRollLoansBodyData loansBody = new PayRollLoansBodyData();
                            loansBody.MstId = data.EmployeeName.Id;
                            if (xEle.Attribute(transData.ExchangeRate.ToString()) != null)
                                loansBody.AdvanceAmountPerMonth = Convert.ToDecimal(xEle.Attribute(transData.ExchangeRate.ToString()).Value);
                            if (xEle.Attribute(transData.PendingId.ToString()) != null)
                                loansBody.PendingIdForAdvance = Convert.ToInt64(xEle.Attribute(transData.PendingId.ToString()).Value);
                            data._loansDataSource.Add(loansBody);
                        }
                        // The parsed reply, with its rows as children, is passed to
                        // GetEmployeeAdvanceDetails to fetch totals and paid amounts. A reply
                        // element with no children skips that call.
                        if (xeleres != null && xeleres.HasElements)
                        {
                            this.GetEmployeeAdvanceDetails(xeleres, data);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works like GetAdvanceAmountOfSelectedMonth, except that the month check uses the body's
        /// own Month and the request comes from GetPandingAmountOfSelectedMonthForUnhold.
        /// </summary>
        public void GetAdvanceAmountOfSelectedMonthForUnhold(GeneratePaySlipBodyData data)
        {
            if (LoginUserOptions.EnableLoansAndAdvances)
            {
                if (data.Month != null && data.Month.Id > 0 && _generatePaySlipData.Year != null && _generatePaySlipData.Year.Id > 0)
                {
                    XElement xele = GetPandingAmountOfSelectedMonthForUnhold(Convert.ToInt32(MenuItemId.PayslipAdvance), data);
                    string res = dch.GetResultFromDataBase(SPName.PRC_POfMstCommon_Info.ToString(), xele, TransType.GetLoansAmountDetails.ToString());
                    if (!string.IsNullOrEmpty(res))
                    {
                        XElement xeleres = XElement.Parse(res);
                        foreach (XElement xEle in xeleres.Elements())
                        {
                            PayRollLoansBodyData loansBody = new PayRollLoansBodyData();
                            loansBody.MstId = data.EmployeeName.Id;
                            if (xEle.Attribute(transData.ExchangeRate.ToString()) != null)
                                loansBody.AdvanceAmountPerMonth = Convert.ToDecimal(xEle.Attribute(transData.ExchangeRate.ToString()).Value);
                            if (xEle.Attribute(transData.PendingId.ToString()) != null)
                                loansBody.PendingIdForAdvance = Convert.ToInt64(xEle.Attribute(transData.PendingId.ToString()).Value);
                            data._loansDataSource.Add(loansBody);
                        }
                        if (xeleres != null && xeleres.HasElements)
                        {
                            this.GetEmployeeAdvanceDetails(xeleres, data);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears _loansDataSource before adding loan rows, so any advance rows added earlier are
        /// discarded. The clear runs whenever loans are enabled, even if month or year is missing
        /// and nothing is added back. The ExchangeRate attribute carries this month's loan
        /// installment.
        /// </summary>
        public void GetLoanAmountOfSelectedMonth(GeneratePaySlipBodyData data)
        {
            if (LoginUserOptions.EnableLoansAndAdvances)
            {
                data._loansDataSource.Clear();
                if (_generatePaySlipData.Month != null && _generatePaySlipData.Month.Id > 0 && _generatePaySlipData.Year != null && _generatePaySlipData.Year.Id > 0)
                {
                    XElement xele = GetPandingAmountOfSelectedMonth(Convert.ToInt32(MenuItemId.PayslipLoan), data);
                    string res = dch.GetResultFromDataBase(SPName.PRC_POfMstCommon_Info.ToString(), xele, TransType.GetLoansAmountDetails.ToString());
                    if (!string.IsNullOrEmpty(res))
                    {
                        XElement xeleres = XElement.Parse(res);
                        foreach (XElement xEle in xeleres.Elements())
                        {
                            PayRollLoansBodyData loansBody = new PayRollLoansBodyData();
                            loansBody.MstId = data.EmployeeName.Id;
                            if (xEle.Attribute(transData.ExchangeRate.ToString()) != null)
                                loansBody.LoanAmountPerMonth = Convert.ToDecimal(xEle.Attribute(transData.ExchangeRate.ToString()).Value);
                            if (xEle.Attribute(transData.PendingId.ToString()) != null)
                                loansBody.PendingIdForLoan = Convert.ToInt64(xEle.Attribute(transData.PendingId.ToString()).Value);
                            data._loansDataSource.Add(loansBody);
                        }
                        if (xeleres != null && xeleres.HasElements)
                        {
                            this.GetEmployeeLoanDetails(xeleres, data);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Unhold counterpart of GetLoanAmountOfSelectedMonth: the month check uses the body's own
        /// Month and the request comes from GetPandingAmountOfSelectedMonthForUnhold. It clears
        /// _loansDataSource in the same way.
        /// </summary>
        public void GetLoanAmountOfSelectedMonthForUnhold(GeneratePaySlipBodyData data)
        {
            if (LoginUserOptions.EnableLoansAndAdvances)
            {
                data._loansDataSource.Clear();
                if (data.Month != null && data.Month.Id > 0 && _generatePaySlipData.Year != null && _generatePaySlipData.Year.Id > 0)
                {
                    XElement xele = GetPandingAmountOfSelectedMonthForUnhold(Convert.ToInt32(MenuItemId.PayslipLoan), data);
                    string res = dch.GetResultFromDataBase(SPName.PRC_POfMstCommon_Info.ToString(), xele, TransType.GetLoansAmountDetails.ToString());
                    if (!string.IsNullOrEmpty(res))
                    {
                        XElement xeleres = XElement.Parse(res);
                        foreach (XElement xEle in xeleres.Elements())
                        {
                            PayRollLoansBodyData loansBody = new PayRollLoansBodyData();
                            loansBody.MstId = data.EmployeeName.Id;
                            if (xEle.Attribute(transData.ExchangeRate.ToString()) != null)
                                loansBody.LoanAmountPerMonth = Convert.ToDecimal(xEle.Attribute(transData.ExchangeRate.ToString()).Value);
                            if (xEle.Attribute(transData.PendingId.ToString()) != null)
                                loansBody.PendingIdForLoan = Convert.ToInt64(xEle.Attribute(transData.PendingId.ToString()).Value);
                            data._loansDataSource.Add(loansBody);
                        }
                        if (xeleres != null && xeleres.HasElements)
                        {
                            this.GetEmployeeLoanDetails(xeleres, data);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The reply element is reused as the request. EmployeeId, MonthId and Year are added only
        /// when all three are absent, since XElement.Add throws on a duplicate attribute. Their
        /// values come from _generatePaySlipData even when the caller is an unhold variant.
        /// </summary>
        private void GetEmployeeLoanDetails(XElement xele, GeneratePaySlipBodyData data)
        {
            if (xele.Attribute(xmlKeyWords.EmployeeId.ToString()) == null && xele.Attribute(transData.MonthId.ToString()) == null && xele.Attribute(xmlKeyWords.Year.ToString()) == null)
            {
                xele.Add(new XAttribute(xmlKeyWords.EmployeeId.ToString(), data.EmployeeName.Id),
                        new XAttribute(transData.MonthId.ToString(), _generatePaySlipData.Month.Id),
                        new XAttribute(xmlKeyWords.Year.ToString(), _generatePaySlipData.Year.Id)
                    );
            }
            // Each reply row overwrites TotalLoanAmount and PaidLoanAmount when those attributes
            // are present, so with several rows the last one sets the totals.
            var res = dch.GetResultFromDataBase(SPName.PRC_PAsMstArguments_Loans.ToString(), xele, TransType.GetEarchLoanRepaymentDetails.ToString());
            if (!string.IsNullOrEmpty(res))
            {
                XElement xeleres = XElement.Parse(res);
                foreach (XElement xEle in xeleres.Elements())
                {
                    if (xEle.Attribute(transData.TotalLoanAmount.ToString()) != null)
                        data.TotalLoanAmount = Convert.ToDecimal(xEle.Attribute(transData.TotalLoanAmount.ToString()).Value);
                    if (xEle.Attribute(transData.PaidLoanAmount.ToString()) != null)
                        data.PaidLoanAmount = Convert.ToDecimal(xEle.Attribute(transData.PaidLoanAmount.ToString()).Value);
                    // The remaining loan is total minus paid minus this month's installments
                    // summed over every row in _loansDataSource. Example: total 10000, paid 4000
                    // and installments of 1000 give 5000. When the result is 0 or negative,
                    // RemainLoanAmount keeps its previous value instead of becoming 0.
                    if ((data.TotalLoanAmount - data.PaidLoanAmount - data._loansDataSource.Sum(x => x.LoanAmountPerMonth)) > 0)//remaining loan amount
                    {
                        data.RemainLoanAmount = (data.TotalLoanAmount - data.PaidLoanAmount - data._loansDataSource.Sum(x => x.LoanAmountPerMonth));
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors GetEmployeeLoanDetails for advances. It uses the same procedure and transaction
        /// type, and reads the reply's TotalLoanAmount and PaidLoanAmount attributes into the
        /// advance totals.
        /// </summary>
        private void GetEmployeeAdvanceDetails(XElement xele, GeneratePaySlipBodyData data)
        {
            if (xele.Attribute(xmlKeyWords.EmployeeId.ToString()) == null && xele.Attribute(transData.MonthId.ToString()) == null && xele.Attribute(xmlKeyWords.Year.ToString()) == null)
            {
                xele.Add(new XAttribute(xmlKeyWords.EmployeeId.ToString(), data.EmployeeName.Id),
                        new XAttribute(transData.MonthId.ToString(), _generatePaySlipData.Month.Id),
                        new XAttribute(xmlKeyWords.Year.ToString(), _generatePaySlipData.Year.Id)
                    );
            }
            var res = dch.GetResultFromDataBase(SPName.PRC_PAsMstArguments_Loans.ToString(), xele, TransType.GetEarchLoanRepaymentDetails.ToString());
            if (!string.IsNullOrEmpty(res))
            {
                XElement xeleres = XElement.Parse(res);
                foreach (XElement xEle in xeleres.Elements())
                {
                    if (xEle.Attribute(transData.TotalLoanAmount.ToString()) != null)
                        data.TotalAdvanceAmount = Convert.ToDecimal(xEle.Attribute(transData.TotalLoanAmount.ToString()).Value);
                    if (xEle.Attribute(transData.PaidLoanAmount.ToString()) != null)
                        data.PaidAdvanceAmount = Convert.ToDecimal(xEle.Attribute(transData.PaidLoanAmount.ToString()).Value);
                    // Example: total 6000, paid 2000 and a 1000 installment this month leave 3000.
                    // A result of 0 or less leaves RemainAdvanceAmount unchanged.
                    if ((data.TotalAdvanceAmount - data.PaidAdvanceAmount - data._loansDataSource.Sum(x => x.AdvanceAmountPerMonth)) > 0)//remaining advance amount
                    {
                        data.RemainAdvanceAmount = (data.TotalAdvanceAmount - data.PaidAdvanceAmount - data._loansDataSource.Sum(x => x.AdvanceAmountPerMonth));
                    }
                }
            }
        }
        /// <summary>
        /// Sets LOPDays from the reply only when year and month are selected and
        /// ExclusiveAttendence is false. In any other case, or on an empty reply, LOPDays keeps its
        /// value. CalculateLOPDays replaces LOPDays, so this value survives only if that method is
        /// not called afterwards.
        /// </summary>
        public void GetLOPDaysOfSelectedMonth(GeneratePaySlipBodyData data)
        {
            if (_generatePaySlipData.Year != null && _generatePaySlipData.Year.Id > 0 && _generatePaySlipData.Month != null && _generatePaySlipData.Month.Id > 0 && !_generatePaySlipData.ExclusiveAttendence)
            {
                XElement xEle = GetXElementLOPDaysOfSelectedMonth(data);
                var res = dch.GetResultFromDataBase(SPName.PRC_POfMstCommon_Info.ToString(), xEle, TransType.GetLOPDaysOfSelectedMonth.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    data.LOPDays = Convert.ToDecimal(res);
                }
            }
        }
    }
}
