/*
 * Builds the leave-balance rows and pay-component rows of a pay slip for one employee by sending
 * XML requests to stored procedures and parsing the XML or scalar replies.
 * GetEmployeeBalanceLeaves lists the employee's leave types and, for each one, combines the
 * monthly allotment, the opening balance and the leaves taken into one balance row.
 * FeeComponentsBodyFilling clears the body's component collections, fetches the pay structure's
 * components and sends each to a filler chosen by ComponentType. It then merges adhoc earnings and
 * deductions and refreshes the footers and net salary. In the leave methods the month comes from
 * the body data in bulk mode and from the shared _generatePaySlipData otherwise, while the year is
 * read from _generatePaySlipData in both modes.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class GeneratePaySlipViewModelNew
    {
        #region Class Methods
        /// <summary>
        /// Rebuilds data._leavesDataSource for one employee and month. If the guard fails or the
        /// reply is empty, the list is cleared and left empty. For each leave type,
        /// GetCurrentMonthLeaves must run before GetEMPOpeningLeaves, because it sets
        /// IsYearlyLeaveType on the row, and that flag picks which opening-balance transaction is
        /// used.
        /// </summary>
        public void GetEmployeeBalanceLeaves(GeneratePaySlipBodyData data, bool isBulk)
        {
            int month = 0;
            // Bulk generation carries a month per body row. A single slip uses the month chosen on
            // the shared header.
            if (isBulk)
            {
                month = Convert.ToInt32(data.Month.Id);
            }
            else
            {
                month = Convert.ToInt32(_generatePaySlipData.Month.Id);
            }

            int year = Convert.ToInt32(_generatePaySlipData.Year.Id);

            // EmployeeName is null-checked only here. The three helper methods called below read
            // EmployeeName.Id without their own null check.
            if (data.EmployeeName != null && data.EmployeeName.Id > 0 && month > 0 && year > 0)
            {
                // The request date is the last day of the pay month. For example, month 2 of a
                // leap year gives 29 days, so the date is the 29th of that month.
                int noOfDays = DateTime.DaysInMonth(year, month);

                DateTime dtCurrentMonth = new DateTime(year, month, noOfDays);

                XElement xele = new XElement("Leaves",
                new XAttribute("EmployeeId", data.EmployeeName.Id),
                new XAttribute("CurrentMonthDate", dtCurrentMonth));

                // The reply is expected to be an XML document whose root has one child element per
                // leave type, each with a LeaveTypeId attribute.
                string result = new DataConnHelper().GetResultFromDataBase(SPName.ams_getemployeeleaves.ToString(),
                   xele, TransType.GetEmpLeaves.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // Clearing before parsing removes stale rows from an earlier employee or
                    // month. A malformed reply makes XElement.Parse throw after the list has
                    // already been emptied.
                    data._leavesDataSource.Clear();
                    XElement resultsEle = XElement.Parse(result);
                    if (resultsEle != null && resultsEle.HasElements)
                    {
                        foreach (XElement ele in resultsEle.Elements())
                        {
                            PayStructureComponentsData psCompData = new PayStructureComponentsData(this);

                            if (ele.Attribute("LeaveTypeId") != null)
                            {
                                // Rows without a LeaveTypeId attribute, or whose lookup yields
                                // null or id 0, are skipped by the check below.
                                psCompData.LeaveType = lh.GetCommonMstData(ele.Attribute("LeaveTypeId").Value);
                            }
                            if (psCompData.LeaveType != null && psCompData.LeaveType.Id > 0)
                            {
                                // Besides returning the Days figure, this call stores the leave
                                // type's IsYearly flag on psCompData. Both the next check and
                                // GetEMPOpeningLeaves read that flag.
                                decimal currentMonthLeaves = GetCurrentMonthLeaves(psCompData, data);

                                // For yearly leave types the monthly accrual is zeroed. The
                                // balance then rests on the opening figure from the yearly-basis
                                // transaction, minus leaves taken.
                                if (psCompData.IsYearlyLeaveType > 0)
                                {
                                    currentMonthLeaves = 0;
                                }

                                decimal EMPOpeningLeaves = GetEMPOpeningLeaves(psCompData, data, isBulk);

                                decimal currentMonthLeavesTaken = GetCurrentMonthLeavesTaken(psCompData.LeaveType.Id, data, isBulk);

                                // Worked example: an opening balance of 3, a monthly accrual of
                                // 1.5 and 2 leaves taken give 3 + 1.5 - 2 = 2.5. Nothing clamps
                                // the result, so it can go negative.
                                decimal balanceLeaves = EMPOpeningLeaves + currentMonthLeaves - currentMonthLeavesTaken;

                                psCompData.MonthlyLeaves = currentMonthLeaves;
                                psCompData.OpeningLeaves = EMPOpeningLeaves;
                                psCompData.LeavesTaken = currentMonthLeavesTaken;
                                psCompData.BalanceLeaves = balanceLeaves;

                                data._leavesDataSource.Add(psCompData);
                            }

                        }
                    }
                }
                else
                    data._leavesDataSource.Clear();
            }
            else
                data._leavesDataSource.Clear();
        }

        /// <summary>
        /// Reads the leave type's settings from am_leavetypes and returns its Days attribute. The
        /// result is 0 when the reply is empty or Days is missing or not numeric. IsYearlyLeaveType
        /// is written only when the reply has an IsYearly attribute; otherwise the row keeps its
        /// earlier value.
        /// </summary>
        public decimal GetCurrentMonthLeaves(PayStructureComponentsData data, GeneratePaySlipBodyData bodyData)
        {
            decimal currentMonthLeaves = 0;
            if (data.LeaveType.Id > 0)
            {
                XElement xele = new XElement("Leaves",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LeaveTypes)),
                new XAttribute("EmployeeId", bodyData.EmployeeName.Id),
                new XAttribute("LeaveTypeId", data.LeaveType.Id));

                string result = new DataConnHelper().GetResultFromDataBase(SPName.am_leavetypes.ToString(),
                   xele, TransType.GetLeaveTypeData.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultsEle = XElement.Parse(result);
                    if (resultsEle != null)
                    {
                        if (resultsEle.Attribute("Days") != null)
                        {
                            // decimal.TryParse sets the out value to 0 on failure, so a
                            // non-numeric Days yields 0 rather than an exception.
                            decimal.TryParse(resultsEle.Attribute("Days").Value, out currentMonthLeaves);
                        }

                        if (resultsEle.Attribute("IsYearly") != null)
                        {
                            int IsYearlyLeaveType = 0;
                            int.TryParse(resultsEle.Attribute("IsYearly").Value, out IsYearlyLeaveType);
                            data.IsYearlyLeaveType = IsYearlyLeaveType;
                        }
                    }

                }
            }
            return currentMonthLeaves;
        }

        /// <summary>
        /// Returns the employee's opening leave balance for one leave type as a decimal parsed from
        /// a scalar reply, or 0 when the guard fails or the reply is empty or not numeric.
        /// </summary>
        public decimal GetEMPOpeningLeaves(PayStructureComponentsData data, GeneratePaySlipBodyData bodyData, bool isBulk)
        {
            decimal balanceLeaves = 0;

            int month = 0;
            if (isBulk)
            {
                month = Convert.ToInt32(bodyData.Month.Id);
            }
            else
            {
                month = Convert.ToInt32(_generatePaySlipData.Month.Id);
            }

            int year = Convert.ToInt32(_generatePaySlipData.Year.Id);
            // DaysInMonth runs before the range check below, so month must already be 1–12 and
            // year 1–9999 here, or it throws ArgumentOutOfRangeException.
            int noOfDays = DateTime.DaysInMonth(year, month);
            if (data.LeaveType.Id > 0 && bodyData.EmployeeName.Id > 0 && month > 0 && year > 0)
            {
                DateTime dtCurrentMonth = new DateTime(year, month, noOfDays);


                // The request carries the period both as MonthId/Year and as a month-end date. It
                // also carries two menu ids, one for opening balances and one for leave types.
                XElement xele = new XElement("Leaves",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EmployeeOpeningBalances)),
                new XAttribute("EOIMenuItemId", Convert.ToInt32(MenuItemId.LeaveTypes)),
                new XAttribute("EmployeeId", bodyData.EmployeeName.Id),
                new XAttribute("MonthId", month),
                new XAttribute("Year", year),
                new XAttribute("CurrentMonthDate", dtCurrentMonth),
                new XAttribute("LeaveTypeId", data.LeaveType.Id));

                string result = string.Empty;

                // The flag was set by GetCurrentMonthLeaves for this same row. Yearly leave types
                // use a separate transaction to get their opening figure.
                if (data.IsYearlyLeaveType > 0)
                {
                    result = new DataConnHelper().GetResultFromDataBase(SPName.ams_getemployeeleaves.ToString(),
                        xele, TransType.GetEMPOpeningBalanceLeavesForYearlyBasis.ToString());
                }
                else
                    result = new DataConnHelper().GetResultFromDataBase(SPName.ams_getemployeeleaves.ToString(),
                      xele, TransType.GetEMPOpeningBalanceLeavesData.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    decimal.TryParse(result, out balanceLeaves);
                }
            }
            return balanceLeaves;
        }

        /// <summary>
        /// Returns the number of leaves of one type taken in the pay month, as reported by
        /// am_leavetypes, or 0 when the guard fails or the reply is empty.
        /// </summary>
        public decimal GetCurrentMonthLeavesTaken(long leaveTypeId, GeneratePaySlipBodyData bodyData, bool isBulk)
        {

            decimal currentMonthLeavesTaken = 0;

            int month = 0;
            if (isBulk)
            {
                month = Convert.ToInt32(bodyData.Month.Id);
            }
            else
            {
                month = Convert.ToInt32(_generatePaySlipData.Month.Id);
            }

            int year = Convert.ToInt32(_generatePaySlipData.Year.Id);

            if (leaveTypeId > 0 && bodyData.EmployeeName.Id > 0 && month > 0 && year > 0)
            {

                XElement xele = new XElement("Leaves",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LeaveTypes)),
                new XAttribute("EmployeeId", bodyData.EmployeeName.Id),
                new XAttribute("LeaveTypeId", leaveTypeId),
                new XAttribute("MonthId", month),
                new XAttribute("Year", year));

                string result = new DataConnHelper().GetResultFromDataBase(SPName.am_leavetypes.ToString(),
                   xele, TransType.GetCurrentMonthLeavesTaken.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // Convert.ToDecimal throws FormatException on a non-numeric reply, whereas the
                    // sibling methods fall back to 0 through TryParse.
                    currentMonthLeavesTaken = Convert.ToDecimal(result);
                }
            }
            return currentMonthLeavesTaken;
        }


        /// <summary>
        /// Replaces InstrumentTypesList with a new list holding three fixed entries, so calling it
        /// again does not add duplicates.
        /// </summary>
        public void InstrumentTypeList()
        {
            InstrumentTypesList = new List<string>();
            InstrumentTypesList.Add("Cash");
            InstrumentTypesList.Add("Cheque");
            InstrumentTypesList.Add("RTGS");
        }



        /// <summary>
        /// Maps an exact, case-sensitive English month name to its number. Any other string,
        /// including null, lower case or abbreviations, falls through to the default and returns 1.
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
        /// Checks the pay-slip period against each body row's joining date. A row whose join year
        /// is later than the slip year returns false at once. A row whose join year is earlier
        /// returns true at once, and the remaining rows are not examined. A row with the same year
        /// sets status to true when the slip month is on or after the join month, and returns false
        /// otherwise. An empty collection gives false.
        /// </summary>
        public bool GetValidationForEmployeeJoinDate()
        {
            bool status = false;

            foreach (var item in _bodyDataSource)
            {
                // The year is taken from the header Date, while the month comparison below uses
                // the selected Month.Id. For example, slip month 5 against join month 3 in the
                // same year passes, and month 2 against join month 3 fails.
                if (_generatePaySlipData.Date.Year >= item.JoiningDate.Year)
                {
                    if (_generatePaySlipData.Date.Year == item.JoiningDate.Year)
                    {
                        if (_generatePaySlipData.Month.Id >= item.JoiningDate.Month)
                        {
                            status = true;
                        }
                        else
                            return false;
                    }
                    else
                        return true;
                }
                else
                {
                    return false;
                }
            }
            return status;
        }

        /// <summary>
        /// Sends one MstData element per pay component id and returns the raw reply string, or an
        /// empty string when the reply is null or empty.
        /// </summary>
        public string GetEmployeeAndExpencesAccountBasedOnPayComponentId(List<long> list)
        {
            string result = string.Empty;
            XElement xEle = new XElement("Mst");

            foreach (var item in list)
            {
                // Ids of zero or below are left out of the request. An empty or all-zero list
                // still sends an empty Mst element.
                if (item > 0)
                {
                    XElement data = new XElement("MstData", new XAttribute("MstId", item));
                    xEle.Add(data);
                }
            }


            result = new DataConnHelper().GetResultFromDataBase(SPName.mst.ToString(), xEle, TransType.GetEmployeeAndExpencesAccountBasedOnPayComponentId.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            else
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Fills a body row's earnings, deductions, employer and employee component lists from its
        /// pay structure. The steps are: fetch the components, clear the old rows, fill each
        /// component, merge adhoc items, then recompute the totals.
        /// </summary>
        public void FeeComponentsBodyFilling(GeneratePaySlipBodyData data)
        {
            XElement xEle = new XElement("PayComponent");
            XElement dataEle = new XElement("PayComponentData", new XAttribute("PayStructureId", data.PayStructure.Id));

            xEle.Add(dataEle);

            string result = new DataConnHelper().GetResultFromDataBase(SPName.mst.ToString(), xEle, TransType.PayComponent.ToString());

            // When the reply is empty, nothing is cleared or recalculated, so the row keeps
            // whatever components it already had.
            if (!string.IsNullOrEmpty(result))
            {
                XElement fpssrcXele = XElement.Parse(result);

                // All five body collections and the shared bills-adjustment list are cleared
                // before refilling. The fillers add rows or update existing matches, so stale rows
                // would otherwise be merged with new ones.
                data.PayStructureComponentsDataSource.Clear();
                data.GeneratePaySilpDeductionsDataSource.Clear();
                data.PayStructureComponentsDummyDataSource.Clear();
                data.EmplrPayStructureComponentsDataSource.Clear();
                data.EmpPayStructureComponentsDataSource.Clear();

                _billsAdjustmentsDataSource.Clear();
                PayComponentsBodyFillingProcess(fpssrcXele, data);

                // Adhoc items are merged after the structured components so they can add to rows
                // that already exist. The footers are then recomputed over the merged lists, and
                // net salary is updated after the footers.
                GetAdhocEarningsAndDeductions(data);
                UpdateFooterData(data);
                UpdateFooterDataForDeductions(data);
                UpdateNetSalary(data);
            }
        }


        /// <summary>
        /// Fetches the employee's adhoc earnings and deductions for the header month and year, and
        /// merges them into the body row. Each reply child must carry PayComponentId, Earnings and
        /// Deductions attributes; if any is missing, reading .Value throws. The month is sent by
        /// name rather than by id.
        /// </summary>
        private void GetAdhocEarningsAndDeductions(GeneratePaySlipBodyData _bodyData)
        {
            XElement xEle = new XElement("AdhocEarnings");
            XElement ele = new XElement("AdhocEarningsData", new XAttribute("EmployeeId", _bodyData.EmployeeName.Id),
                new XAttribute("Year", _generatePaySlipData.Year.Id),
                new XAttribute("Month", _generatePaySlipData.Month.Name),
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AdhocPayment)));

            xEle.Add(ele);

            string result = dch.GetResultFromDataBase(SPName.ams_getemployeeleaves.ToString(), xEle, TransType.GetEmployeeLopData.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement resultEle = XElement.Parse(result); List<PayStructureComponentsData> psCompDataList;
                if (resultEle != null && resultEle.HasElements)
                {
                    foreach (XElement item in resultEle.Elements())
                    {
                        long payComponentid = Convert.ToInt64(item.Attribute("PayComponentId").Value);
                        decimal earnings = Convert.ToDecimal(item.Attribute("Earnings").Value);
                        decimal deductions = Convert.ToDecimal(item.Attribute("Deductions").Value);

                        // If a child has both earnings and deductions above zero, only the
                        // earnings branch runs. Children with neither above zero are ignored.
                        if (earnings > 0)
                        {
                            psCompDataList = _bodyData.PayStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(payComponentid)).ToList();

                            if (psCompDataList != null)
                            {
                                if (psCompDataList.Count > 0)
                                {
                                    // Select is used only for its side effect, and ToList forces
                                    // it to run on every matching row. For example, an existing
                                    // Earnings of 1000 plus an adhoc 250 gives 1250.
                                    psCompDataList.Select(x => x.Earnings = (x.Earnings + earnings)).ToList();
                                }
                                else
                                {
                                    // With no structured row for this component, a new earnings
                                    // row is added and tagged with the AdhocEarnings type.
                                    PayStructureComponentsData psCompData = new PayStructureComponentsData();
                                    psCompData.IsBasicPay = Convert.ToInt32(ComponentsType.AdhocEarnings);
                                    psCompData.PayComponent = lh.GetCommonMstData(payComponentid);
                                    psCompData.Earnings = earnings;
                                    _bodyData.PayStructureComponentsDataSource.Add(psCompData);
                                }
                            }
                        }

                        else if (deductions > 0)
                        {
                            psCompDataList = _bodyData.GeneratePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(payComponentid)).ToList();

                            if (psCompDataList != null)
                            {
                                if (psCompDataList.Count > 0)
                                {
                                    // Adds the adhoc deduction to every existing deduction row
                                    // with the same component id. ToList is what makes the
                                    // assignment actually execute.
                                    psCompDataList.Select(x => x.DeductionAmount = (x.DeductionAmount + deductions)).ToList();
                                }
                                else
                                {
                                    PayStructureComponentsData psCompData = new PayStructureComponentsData();
                                    // Deduction rows created here carry the same AdhocEarnings
                                    // type value as the earnings rows above.
                                    psCompData.IsBasicPay = Convert.ToInt32(ComponentsType.AdhocEarnings);
                                    psCompData.DeductionPayComponent = lh.GetCommonMstData(payComponentid);
                                    psCompData.DeductionAmount = deductions;
                                    _bodyData.GeneratePaySilpDeductionsDataSource.Add(psCompData);
                                }
                            }
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Processes the pay-structure components in reply order. This order matters because
        /// EarningsBodyFilling can depend on rows added by earlier components.
        /// </summary>
        public void PayComponentsBodyFillingProcess(XElement dataXele, GeneratePaySlipBodyData data)
        {
            foreach (XElement elements in dataXele.Elements())
            {
                GetPayComponentsData(elements, dataXele, data);
            }
        }

        /// <summary>
        /// Routes one component by its ComponentType string: "1" goes to earnings and "2" to
        /// deductions, each followed by a footer refresh. "3" goes to employer rows and "4" to
        /// employee rows. A missing attribute or any other value is ignored.
        /// </summary>
        public void GetPayComponentsData(XElement xele, XElement fullPayStructureSourceXele, GeneratePaySlipBodyData data)
        {

            if (xele.Attribute("ComponentType") != null)
            {
                if (xele.Attribute("ComponentType").Value.Equals("1"))
                {
                    EarningsBodyFilling(xele, data);

                    UpdateFooterData(data);
                }
                else if (xele.Attribute("ComponentType").Value.Equals("2"))
                {
                    DeductionsBodyFilling(xele, data);

                    UpdateFooterDataForDeductions(data);
                }
                else if (xele.Attribute("ComponentType").Value.Equals("3"))
                {
                    EmplrEarningsBodyFilling(xele, data);
                }
                else if (xele.Attribute("ComponentType").Value.Equals("4"))
                {
                    EmpEarningsBodyFilling(xele, data);
                }
            }
        }

        /// <summary>
        /// Adds or updates one earnings row. When IsOverTimeAttendance is "0", the row is a regular
        /// component handled by BasisId. Any other value takes the overtime path below. When the
        /// attribute is missing, nothing is done.
        /// </summary>
        public void EarningsBodyFilling(XElement payXEle, GeneratePaySlipBodyData data1)
        {

            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        // BasisId "1" covers fixed rows. IsBasicPay "5" adds an adhoc placeholder
                        // with no amount, and "7" adds a TDS row from data1.TDSAmount. Any other
                        // value adds a row only to the dummy list, with Amount set from gross
                        // salary and Earnings from actual salary.
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals("5"))
                            {
                                PayStructureComponentsData psCompData2 = new PayStructureComponentsData();
                                psCompData2.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                psCompData2.IsBasicPay = Convert.ToInt32(ComponentsType.AdhocEarnings);
                                data1.PayStructureComponentsDataSource.Add(psCompData2);
                            }
                            else if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals("7"))
                            {
                                PayStructureComponentsData psCompData2 = new PayStructureComponentsData();
                                psCompData2.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);

                                psCompData2.IsBasicPay = Convert.ToInt32(ComponentsType.TDS);
                                psCompData2.Amount = data1.TDSAmount;
                                psCompData2.Earnings = data1.TDSAmount;
                                data1.PayStructureComponentsDataSource.Add(psCompData2);
                            }
                            else
                            {
                                PayStructureComponentsData psCompData = new PayStructureComponentsData();
                                psCompData.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                psCompData.Amount = data1.GrossSalary;
                                psCompData.Earnings = data1.ActualSalary;
                                data1.PayStructureComponentsDummyDataSource.Add(psCompData);
                            }

                        }
                        else
                        {
                            // Formula-based components need a BaseFormula attribute. Without it,
                            // the component adds no row.
                            if (payXEle.Attribute("BaseFormula") != null)
                            {
                                bool isApplicable = false;

                                int BasisType = 0;

                                // BasisId "2" always applies. BasisId "3" applies only when the
                                // salary measure picked by BasisType lies within MinAmount and
                                // MaxAmount, both inclusive. For any other BasisId the formula is
                                // not applied, and bf stays empty before Evaluate.
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))
                                    isApplicable = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {

                                        // A missing BasisType leaves it at 0, which matches none
                                        // of the three cases, so the component is not applicable.
                                        if (payXEle.Attribute("BasisType") != null)
                                            BasisType = Convert.ToInt32(payXEle.Attribute("BasisType").Value);


                                        if (BasisType == 1)
                                        {
                                            // BasisType 1 tests actual salary. For example, with
                                            // MinAmount 10000, MaxAmount 20000 and ActualSalary
                                            // 15000, the component applies.
                                            if (data1.ActualSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && data1.ActualSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                isApplicable = true;
                                        }
                                        else if (BasisType == 2)
                                        {
                                            if (data1.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && data1.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                isApplicable = true;
                                        }
                                        else if (BasisType == 3)
                                        {
                                            // BasisType 3 tests the first dummy row flagged
                                            // IsBasicPay 1. That row exists only if an earlier
                                            // component in the reply already added it. Otherwise
                                            // the component is not applicable.
                                            List<PayStructureComponentsData> basicPayList = data1.PayStructureComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1)).ToList();
                                            if (basicPayList != null && basicPayList.Count > 0)
                                            {
                                                if (basicPayList[0].Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && basicPayList[0].Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    isApplicable = true;
                                            }
                                        }
                                    }
                                }

                                string bf = string.Empty;
                                string applicableBaseFormula = payXEle.Attribute("BaseFormula").Value;
                                if (isApplicable)
                                {
                                    // A formula containing "$$" holds placeholders that
                                    // RecursiveString resolves against this body row. Otherwise
                                    // the formula is read as a plain number, and non-numeric text
                                    // becomes "0".
                                    if (applicableBaseFormula.Contains("$$"))
                                    {
                                        bf = RecursiveString(applicableBaseFormula, data1);
                                    }
                                    else
                                    {
                                        decimal ba = 0;
                                        decimal.TryParse(applicableBaseFormula, out ba);

                                        bf = ba.ToString();
                                    }
                                }
                                decimal Value = Evaluate(bf);

                                PayStructureComponentsData psCompData = new PayStructureComponentsData();

                                psCompData.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                // If the component already has a row, its amount and prorated
                                // earnings are overwritten rather than a second row being added.
                                List<PayStructureComponentsData> psCompDataList = data1.PayStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(psCompData.PayComponent.Id)).ToList();

                                if (psCompDataList != null && psCompDataList.Count > 0)
                                {
                                    decimal earnings = 0;
                                    // Earnings are prorated by unpaid days. Under
                                    // BankAccountDetails the day count comes from the body row;
                                    // otherwise it comes from the header. Example: Value 30000
                                    // with LOP 2, NA 1 and 30 days gives 30000 - 30000 * 3 / 30 =
                                    // 27000. With zero days, earnings stays 0.
                                    if (_baseMenuItemId == Convert.ToInt32(MenuItemId.BankAccountDetails))                //To get from bank account details
                                    {
                                        if (data1.TotalNoofDaysInaMonth > 0)
                                            earnings = Value - (Value * (data1.LOPDays + data1.NADays) / data1.TotalNoofDaysInaMonth);
                                    }
                                    else
                                    {
                                        if (_generatePaySlipData.TotalNoofDaysInaMonth > 0)
                                            earnings = Value - (Value * (data1.LOPDays + data1.NADays) / _generatePaySlipData.TotalNoofDaysInaMonth);
                                    }
                                    psCompDataList[0].Amount = Value;
                                    psCompDataList[0].Earnings = earnings;

                                    // The matching dummy row is updated too, so it agrees with the
                                    // main list.
                                    List<PayStructureComponentsData> psCompDummyDataList = data1.PayStructureComponentsDummyDataSource.Where(x => x.PayComponent.Id.Equals(psCompData.PayComponent.Id)).ToList();
                                    if (psCompDummyDataList != null && psCompDummyDataList.Count > 0)
                                    {
                                        psCompDummyDataList[0].Amount = Value;
                                        psCompDummyDataList[0].Earnings = earnings;
                                    }
                                }
                                else
                                {
                                    // A new row gets the same proration as the update branch. When
                                    // the day count is 0, Earnings is not assigned here.
                                    psCompData.Amount = Value;
                                    if (_baseMenuItemId == Convert.ToInt32(MenuItemId.BankAccountDetails))
                                    {
                                        if (data1.TotalNoofDaysInaMonth > 0)
                                            psCompData.Earnings = psCompData.Amount - (psCompData.Amount * (data1.LOPDays + data1.NADays) / data1.TotalNoofDaysInaMonth);
                                    }
                                    else
                                    {
                                        if (_generatePaySlipData.TotalNoofDaysInaMonth > 0)
                                            psCompData.Earnings = psCompData.Amount - (psCompData.Amount * (data1.LOPDays + data1.NADays) / _generatePaySlipData.TotalNoofDaysInaMonth);
                                    }

                                    if (payXEle.Attribute("IsBasicPay") != null)
                                        psCompData.IsBasicPay = Convert.ToInt32(payXEle.Attribute("IsBasicPay").Value);

                                    // The new row is added to both the main list and the dummy
                                    // list. The dummy list is the one BasisType 3 searches for the
                                    // basic-pay row.
                                    data1.PayStructureComponentsDataSource.Add(psCompData);
                                    data1.PayStructureComponentsDummyDataSource.Add(psCompData);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Overtime path: BasisId is read without a null check, and only "2" applies
                    // the formula. The result is stored as the hourly rate, not as the earnings.
                    if (payXEle.Attribute("BaseFormula") != null)
                    {
                        bool isApplicable = false;
                        if (payXEle.Attribute("BasisId").Value.Equals("2"))
                            isApplicable = true;

                        string bf = string.Empty;
                        string applicableBaseFormula = payXEle.Attribute("BaseFormula").Value;
                        if (isApplicable)
                        {
                            if (applicableBaseFormula.Contains("$$"))
                            {
                                bf = RecursiveString(applicableBaseFormula, data1);
                            }
                            else
                            {
                                decimal ba = 0;
                                decimal.TryParse(applicableBaseFormula, out ba);

                                bf = ba.ToString();
                            }
                        }
                        decimal Value = Evaluate(bf);

                        PayStructureComponentsData psCompData = new PayStructureComponentsData();

                        psCompData.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                        psCompData.IsOverTimeAttendance = 1;

                        psCompData.OTHoursPay = Value;

                        data1.PayStructureComponentsDataSource.Add(psCompData);

                        // The hours come from _OTPayComponentsDataSource, but only when exactly
                        // one row there matches this component. Otherwise OTHours keeps its
                        // initial value.
                        if (data1._OTPayComponentsDataSource != null && data1._OTPayComponentsDataSource.Count > 0)
                        {
                            List<PayStructureComponentsData> psCompDataList = data1._OTPayComponentsDataSource.Where(x => x.PayComponent.Id == psCompData.PayComponent.Id).ToList();
                            if (psCompDataList != null && psCompDataList.Count == 1)
                            {
                                psCompData.OTHours = psCompDataList[0].OTHours;
                            }

                            if (data1.PayStructureComponentsDataSource.Count() > 0)
                            {
                                // Recomputes Amount and Earnings as hours times rate for every
                                // overtime row on the body, not only the new one. For example, 8
                                // hours at 150 gives 1200. ToList forces the Select to run.
                                data1.PayStructureComponentsDataSource.Where(x => x.IsOverTimeAttendance.Equals(1)).Select(x => { x.Amount = x.OTHours * x.OTHoursPay; x.Earnings = x.OTHours * x.OTHoursPay; return x; }).ToList();
                            }

                        }
                    }
                }
            }
        }
        #endregion




    }

}
