/*
 * Loads and saves an employee's monthly leave-adjustment entry and looks up leave balances through
 * stored procedures that exchange XML. The constructor loads the master lists and starts the
 * adjustment grid with one empty row. The balance lookups turn the selected employee, month and
 * leave type into a Leaves element and parse the string the database returns. On save, the header
 * and body builders put the screen state into XML elements. On load, HeaderFillingValues and
 * BodyFillingValues read those same attribute names back, so a builder and its reader must change
 * together.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.PayRollModel
{
    public class LeavesCalculationsViewModel
    {
        /// <summary>
        /// Written as the MenuItemId attribute of every header and body element this class builds.
        /// </summary>
        private int _menuItemId;

        /// <summary>
        /// Zero for a new entry; set from the TransId attribute when HeaderFillingValues runs in
        /// edit mode, and copied into every saved element.
        /// </summary>
        public long _transId;
        TalleTor.Helpers.ListHelper lh;
        public LeavesCalculationsData _leavesCalculationsData;
        public LeaveCalculationsBodyData _leaveCalculationBodyData;
        /// <summary>
        /// EmployeeList starts empty in the constructor and nothing in this class fills it.
        /// HeaderFillingValues still validates the loaded employee against it.
        /// </summary>
        public List<CommonMstData> EmployeeList, ExecutiveList = new List<CommonMstData>(), BranchList, PayStructureList, PayLocationList = new List<CommonMstData>(), LeaveStructureslist, LeaveTypesList;

        public LocalLeaveEntitlementMstData _leaveEntitlementMstData;

        /// <summary>
        /// The read-only rows are only serialized here, by EmployeeInfoReadonlyBodyDataXele. The
        /// adjust rows are the editable grid, and its last row is kept as an empty entry row.
        /// </summary>
        public ObservableCollection<LeaveCalculationsBodyData> readonlyLeaveCalculationsBodyData, adjustLeaveCalculationsBodyData;

        public LeavesCalculationsViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            
            // Every master lookup below and in the filling methods goes through this helper, so it
            // must exist before the list loads.
            lh = new TalleTor.Helpers.ListHelper();
            _leavesCalculationsData = new LeavesCalculationsData();

            EmployeeList = new List<CommonMstData>();
            BranchList = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.EmpBranch, TalleTor.LandevelEnums.MasterType.Location);
            ExecutiveList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Executives);
            _leaveEntitlementMstData = new LocalLeaveEntitlementMstData();
            PayStructureList = new List<CommonMstData>();
            LeaveStructureslist = new List<CommonMstData>();
            LeaveTypesList = new List<CommonMstData>();
            PayStructureList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.AttendancePayrollCalculation);
            LeaveStructureslist = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.EntitlementLeaveStructure);
            LeaveTypesList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.EntitlementLeaveType);
            readonlyLeaveCalculationsBodyData = new ObservableCollection<LeaveCalculationsBodyData>();
            adjustLeaveCalculationsBodyData = new ObservableCollection<LeaveCalculationsBodyData>();
            // Each body row gets a reference back to this view model. This first row is the empty
            // entry row that EmployeeInfoAdjustBodyDataXele leaves out.
            adjustLeaveCalculationsBodyData.Add(new LeaveCalculationsBodyData(this));
            PayLocationList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.DepartmentProject);
        }


        /// <summary>
        /// Asks RptLeaveSummary (LeaveRange) for the leave days allowed for the employee and the
        /// row's leave type. It also stores the IsYearly flag on the row, which GetEMPOpeningLeaves
        /// later uses to choose its query. A missing or non-numeric Days attribute gives 0. A
        /// non-numeric IsYearly gives 0.
        /// </summary>
        public decimal GetCurrentMonthLeaves(LeaveCalculationsBodyData data)
        {
            decimal daysCount = 0;
            // A row with no leave type chosen (Id 0) skips the database and returns 0 without
            // touching IsYearlyLeaveType.
            if (data.LeaveType.Id > 0)
            {
                XElement leaveTemplateXEle = new XElement("Leaves", 
                    new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.LeaveTypeRange)),
                    new XAttribute("EmployeeId", _leavesCalculationsData.EmployeeName.Id),
                    new XAttribute("LeaveTypeId", data.LeaveType.Id));

                string resultStr = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.RptLeaveSummary.ToString(),
                    leaveTemplateXEle, TalleTor.LandevelEnums.TransType.LeaveRange.ToString());

                if (!string.IsNullOrEmpty(resultStr))
                {
                    XElement ele = XElement.Parse(resultStr);
                    if (ele != null)
                    {
                        if (ele.Attribute("Days") != null)
                        {
                            decimal.TryParse(ele.Attribute("Days").Value, out daysCount);
                        }
                        if (ele.Attribute("IsYearly") != null)
                        {
                            int isYearly = 0;
                            int.TryParse(ele.Attribute("IsYearly").Value, out isYearly);
                            data.IsYearlyLeaveType = isYearly;
                        }
                    }
                }
            }
            return daysCount;
        }

        /// <summary>
        /// Gets the employee's opening leave balance for the selected month and year from
        /// UspGetLeaveOpeningBalance. It uses the yearly transaction type when the row's
        /// IsYearlyLeaveType, as set by GetCurrentMonthLeaves, is above zero. A reply that can't be
        /// parsed gives 0.
        /// </summary>
        public decimal GetEMPOpeningLeaves(LeaveCalculationsBodyData data)
        {
            decimal daysCount = 0;
            // GetMonthId falls back to 1, so monthId is always 1 to 12. The monthId > 0 test below
            // always holds.
            int monthId = GetMonthId(_leavesCalculationsData.Month);
            int year = _leavesCalculationsData.Date.Year;

            int daysInMonth = DateTime.DaysInMonth(year, monthId);
            if (data.LeaveType.Id > 0 && _leavesCalculationsData.EmployeeName.Id > 0 && monthId > 0 && year > 0)
            {
                // The last day of the chosen month. For month 4, DaysInMonth gives 30, so the date
                // is the 30th. XAttribute writes it in XML date-time format, not yyyy-MM-dd.
                DateTime dateTime = new DateTime(year, monthId, daysInMonth);
                XElement leaveTemplateXEle = new XElement("Leaves", 
                    new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.HrOPeningLeave)),
                    new XAttribute("EOIMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.LeaveTypeRange)),
                    new XAttribute("EmployeeId", _leavesCalculationsData.EmployeeName.Id),
                    new XAttribute("MonthId", monthId),
                    new XAttribute("Year", year),
                    new XAttribute("CurrentMonthDate", dateTime),
                    new XAttribute("LeaveTypeId", data.LeaveType.Id));

                string resultStr = string.Empty;

                if(data.IsYearlyLeaveType>0)
                {
                    resultStr = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.UspGetLeaveOpeningBalance.ToString(),
                    leaveTemplateXEle, TalleTor.LandevelEnums.TransType.HrLeaveOpeningYearlyBalance.ToString());
                }
                else
                resultStr = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.UspGetLeaveOpeningBalance.ToString(),
                    leaveTemplateXEle, TalleTor.LandevelEnums.TransType.HrLeaveOpeningBalance.ToString());

                if (!string.IsNullOrEmpty(resultStr))
                {
                    decimal.TryParse(resultStr, out daysCount);
                }
            }
            return daysCount;
        }
        /// <summary>
        /// Gets the days of the given leave type the employee already used in the selected month,
        /// from RptLeaveSummary (ConsumedLeave). It takes a leave type id rather than a row, so it
        /// can be called for a type that has no grid row.
        /// </summary>
        public decimal GetCurrentMonthLeavesTaken(long leaveTypeId)
        {
            decimal daysCount = 0;
            int monthId = GetMonthId(_leavesCalculationsData.Month);
            int year = _leavesCalculationsData.Date.Year;
            if (leaveTypeId > 0 && _leavesCalculationsData.EmployeeName.Id > 0 && monthId > 0 && year > 0)
            {
                XElement leaveTemplateXEle = new XElement("Leaves",
                    new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.LeaveTypeRange)),
                    new XAttribute("EmployeeId", _leavesCalculationsData.EmployeeName.Id),
                    new XAttribute("LeaveTypeId", leaveTypeId),
                    new XAttribute("MonthId", monthId),
                    new XAttribute("Year", year));

                string resultStr = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.RptLeaveSummary.ToString(),
                    leaveTemplateXEle, TalleTor.LandevelEnums.TransType.ConsumedLeave.ToString());

                if (!string.IsNullOrEmpty(resultStr))
                {
                    // Unlike the TryParse calls above, Convert.ToDecimal throws on a non-numeric
                    // reply. An empty reply still gives 0.
                    daysCount = Convert.ToDecimal(resultStr);
                }
            }
            return daysCount;
        }

        /// <summary>
        /// Matches exact, case-sensitive English month names. Anything else, including null, "Jan"
        /// or "january", returns 1, so an unset Month is treated as January.
        /// </summary>
        public int GetMonthId(string month)
        {
            switch (month)
            {
                case "January": return 1;
                case "February": return 2;
                case "March": return 3;
                case "April": return 4;
                case "May": return 5;
                case "June": return 6;
                case "July": return 7;
                case "August": return 8;
                case "September": return 9;
                case "October": return 10;
                case "November": return 11;
                case "December": return 12;
                default: return 1;
            }
        }

        /// <summary>
        /// Builds the short header form: one EmployeeLeaveHeaderData element inside EmployeeLeave.
        /// Branch, EmployeeName and Executive must be set, because their Id is read directly.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("EmployeeLeave");

            XElement finalDataXEle = new XElement("EmployeeLeaveHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _leavesCalculationsData.DateAsString),
                new XAttribute("BranchId", _leavesCalculationsData.Branch.Id),
                new XAttribute("EmployeeId", _leavesCalculationsData.EmployeeName.Id),
                new XAttribute("Month", _leavesCalculationsData.Month),
                new XAttribute("UsedLeaves", _leavesCalculationsData.UsedLeaves),
                new XAttribute("ExecutiveId", _leavesCalculationsData.Executive.Id),
                new XAttribute("Remarks", _leavesCalculationsData.Remarks));

            headerXEle.Add(finalDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// Builds the leave header in a generic transaction layout whose unused fields are written
        /// as 0 or empty. The leave values go into the fields that HeaderFillingValues reads back.
        /// ProjectId holds the pay location, ProfitCentreId the employee, RefBillNo the month name,
        /// and CostCentreId the used-leave figure. HeaderFillingValues does not read CostCentreId.
        /// </summary>
        public XElement GetHeaderDataXElementForLeaveApplication()
        {
            XElement headerXEle = new XElement("Header");

            XElement finalDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _leavesCalculationsData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _leavesCalculationsData.Branch.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _leavesCalculationsData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", _leavesCalculationsData.PayLocation.Id),
                new XAttribute("ProfitCentreId", _leavesCalculationsData.EmployeeName.Id),
                new XAttribute("CostCentreId", _leavesCalculationsData.UsedLeaves),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _leavesCalculationsData.Month),
                new XAttribute("RefBillDate", LoginUserSession._defaultDate),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _leavesCalculationsData.Remarks),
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
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 0m),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXEle.Add(finalDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Writes one element per valid adjust row into the generic row layout that
        /// BodyFillingValues reads. Height holds the days, NextVisit the from-date, Date the
        /// to-date, DiseaseId the employee, DoctorId the leave type and PatientId the half-day
        /// flag.
        /// </summary>
        public XElement GetEmployeeLeavesProcessDataXElementRowWise()
        {
            XElement ADataXEle = new XElement("EmployeeLeavesInfo");

            int rNoCounter = 0;
            foreach (LeaveCalculationsBodyData data in adjustLeaveCalculationsBodyData)
            {
                // Rows without an employee, a leave type or a positive day count are left out, and
                // this includes the trailing empty row. VisitNo counts only written rows. For rows
                // valid, blank, valid, the numbers are 1 and 2.
                if (_leavesCalculationsData.EmployeeName.Id > 0 && data.AdjustLeaveType.Id > 0 && data.AdjustDays > 0)
                {
                    rNoCounter++;
                    XElement finalDataXEle = new XElement("EmployeeLeavesInfoData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("VisitNo", rNoCounter),
                    new XAttribute("Height", data.AdjustDays),
                    new XAttribute("Weight", 0m),
                    new XAttribute("BP", 0m),
                    new XAttribute("ProblemDescription", string.Empty),
                    new XAttribute("NextVisit", data.FromDate.ToString("yyyy-MM-dd")),
                    new XAttribute("RegNo", string.Empty),
                    new XAttribute("Date", data.ToDate.ToString("yyyy-MM-dd")),
                    new XAttribute("DiseaseId", _leavesCalculationsData.EmployeeName.Id),
                    new XAttribute("DoctorId", data.AdjustLeaveType.Id),
                    new XAttribute("PatientId", data.IsHalfDay));

                    ADataXEle.Add(finalDataXEle);
                }
            }
            return ADataXEle;
        }

        /// <summary>
        /// Numbers every read-only row from 1 with no filtering, so rows with an unset LeaveType
        /// must not be in the collection; its Id is read directly.
        /// </summary>
        public XElement EmployeeInfoReadonlyBodyDataXele()
        {
            XElement employeeInfoBodyXEle = new XElement("EmployeeReadOnlyBody");
            int rNo = 0;
            foreach (LeaveCalculationsBodyData data in readonlyLeaveCalculationsBodyData)
            {
                rNo++;
                XElement bodyDataXEle = new XElement("EmployeeInfoBodyData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("EmployeeId", _leavesCalculationsData.EmployeeName.Id),
                    new XAttribute("TransId", _transId),
                    new XAttribute("LeaveType", data.LeaveType.Id),
                    new XAttribute("Days", data.Days),
                    new XAttribute("RemainingDays", data.RemainingDays)
                    );
                employeeInfoBodyXEle.Add(bodyDataXEle);
            }

            return employeeInfoBodyXEle;
        }
        /// <summary>
        /// Serializes the adjust grid but leaves out its final row, which the constructor and
        /// BodyFillingValues add as the empty entry row. Unlike the row-wise builder, it does not
        /// check leave type or days.
        /// </summary>
        public XElement EmployeeInfoAdjustBodyDataXele()
        {
            XElement employeeInfoBodyXEle = new XElement("EmployeeAdjustBody");
            int rNo = 0;
            foreach (LeaveCalculationsBodyData data in adjustLeaveCalculationsBodyData)
            {
                // The check runs before the increment. With Count 3, rNo goes 0 to 1 and 1 to 2,
                // then stops at 2, so only the first two rows are written.
                if (rNo < adjustLeaveCalculationsBodyData.Count - 1)
                {
                    rNo++;
                    XElement bodyDataXEle = new XElement("EmployeeInfoBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("TransId", _transId),
                        new XAttribute("EmployeeId", _leavesCalculationsData.EmployeeName.Id),
                        new XAttribute("Month", _leavesCalculationsData.Month),
                        new XAttribute("LeaveType", data.AdjustLeaveType.Id),
                        new XAttribute("Days", data.AdjustDays));
                    employeeInfoBodyXEle.Add(bodyDataXEle);
                }
            }

            return employeeInfoBodyXEle;
        }

        /// <summary>
        /// Fills the header fields from each child of the given element, normally the HeaderData
        /// written by GetHeaderDataXElementForLeaveApplication. Master ids are looked up in the
        /// database and then checked against the loaded lists.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement finalDataXEle in headerXEle.Elements())
            {
                // In edit mode, TransId and Date must be present, or reading Value on the missing
                // attribute throws. Otherwise the entry is treated as new.
                if (editMode)
                {
                    _transId = Convert.ToInt64(finalDataXEle.Attribute("TransId").Value); 
                    _leavesCalculationsData.Date = Convert.ToDateTime(finalDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _leavesCalculationsData.Date = DateTime.Now;
                }
                // A Date attribute overrides the date even when not in edit mode, so DateTime.Now
                // only stays when the element has no Date.
                if (finalDataXEle.Attribute("Date") != null)
                    _leavesCalculationsData.Date = Convert.ToDateTime(finalDataXEle.Attribute("Date").Value);
                if (finalDataXEle.Attribute("BranchId") != null)
                {
                    CommonMstData obj = lh.GetMasterDataFromDataBaseUsingMstId(finalDataXEle.Attribute("BranchId").Value);
                    _leavesCalculationsData.Branch = lh.ValidateWithGivenIdAndList(obj, BranchList);
                }
                if (finalDataXEle.Attribute("ProjectId") != null)
                {
                    CommonMstData obj = lh.GetMasterDataFromDataBaseUsingMstId(finalDataXEle.Attribute("ProjectId").Value);
                    _leavesCalculationsData.PayLocation = lh.ValidateWithGivenIdAndList(obj, PayLocationList);
                }
                if (finalDataXEle.Attribute("ExecutiveId") != null)
                    _leavesCalculationsData.Executive = lh.GetCommonMstData(finalDataXEle.Attribute("ExecutiveId").Value);
                if (finalDataXEle.Attribute("Remarks") != null)
                    _leavesCalculationsData.Remarks = finalDataXEle.Attribute("Remarks").Value;
                // The month name was saved in RefBillNo, and GetMonthId needs it in the exact form
                // it was saved in.
                if (finalDataXEle.Attribute("RefBillNo") != null)
                    _leavesCalculationsData.Month = finalDataXEle.Attribute("RefBillNo").Value;
                if (finalDataXEle.Attribute("ProfitCentreId") != null)
                {
                    CommonMstData obj = lh.GetMasterDataFromDataBaseUsingMstId(finalDataXEle.Attribute("ProfitCentreId").Value);
                    _leavesCalculationsData.EmployeeName = lh.ValidateWithGivenIdAndList(obj, EmployeeList);
                }
            }
        }
        /// <summary>
        /// Rebuilds the adjust grid from row elements in the layout written by
        /// GetEmployeeLeavesProcessDataXElementRowWise. It then appends the empty entry row. Rows
        /// written by the other body builders use different attribute names and would load mostly
        /// empty here.
        /// </summary>
        public void BodyFillingValues(XElement element)
        {
            adjustLeaveCalculationsBodyData.Clear();
            foreach (XElement bodyDataXEle in element.Elements())
            {
                LeaveCalculationsBodyData bodyDataObj = new LeaveCalculationsBodyData(this);

                if (bodyDataXEle.Attribute("DoctorId") != null)
                {
                    CommonMstData leaveTypeObj = lh.GetMasterDataFromDataBaseUsingMstId(bodyDataXEle.Attribute("DoctorId").Value);
                    bodyDataObj.AdjustLeaveType = lh.ValidateWithGivenIdAndList(leaveTypeObj, LeaveTypesList);
                    // When validation against the list gives an object with no Id, the leave type
                    // is searched again in LeaveTypesList by the raw DoctorId. Convert.ToInt64
                    // throws if that value isn't numeric.
                    if (bodyDataObj.AdjustLeaveType != null && bodyDataObj.AdjustLeaveType.Id <= 0)
                    {
                        var list = LeaveTypesList.Where(x => x.Id.Equals(Convert.ToInt64(bodyDataXEle.Attribute("DoctorId").Value))).ToList();
                        if (list != null && list.Count > 0)
                        {
                            bodyDataObj.AdjustLeaveType = list[0];
                        }
                    }
                }
                if (bodyDataXEle.Attribute("NextVisit") != null)
                    bodyDataObj.FromDate = Convert.ToDateTime(bodyDataXEle.Attribute("NextVisit").Value);
                if (bodyDataXEle.Attribute("Date") != null)
                    bodyDataObj.ToDate = Convert.ToDateTime(bodyDataXEle.Attribute("Date").Value);
                if (bodyDataXEle.Attribute("Height") != null) bodyDataObj.AdjustDays = Convert.ToDecimal(bodyDataXEle.Attribute("Height").Value);
                if (bodyDataXEle.Attribute("PatientId") != null) bodyDataObj.IsHalfDay = Convert.ToInt32(bodyDataXEle.Attribute("PatientId").Value);

                adjustLeaveCalculationsBodyData.Add(bodyDataObj);
            }
            // Restores the trailing empty row, which EmployeeInfoAdjustBodyDataXele expects to
            // skip.
            AddNewRowToTheDataGrid();
        }
        /// <summary>
        /// Adds a blank row linked to this view model at the end of the adjust grid.
        /// </summary>
        public void AddNewRowToTheDataGrid()
        {
            LeaveCalculationsBodyData obj = new LeaveCalculationsBodyData(this);
            adjustLeaveCalculationsBodyData.Add(obj);
        }

        /// <summary>
        /// Gets the days the employee applied for, in this month and leave type, that are not yet
        /// approved, from SpGetLeaveNotApproved. Any exception, such as a failed lookup or a
        /// non-numeric reply, is swallowed and gives 0.
        /// </summary>
        public decimal GetAppliedLeavesInThisMonth(LeaveCalculationsBodyData data)
        {
            decimal daysCount = 0;
            try
            {
                int monthId = GetMonthId(_leavesCalculationsData.Month);
                int year = _leavesCalculationsData.Date.Year;

                int daysInMonth = DateTime.DaysInMonth(year, monthId);
                if (data.LeaveType.Id > 0 && _leavesCalculationsData.EmployeeName.Id > 0 && monthId > 0 && year > 0)
                {
                    // As in GetEMPOpeningLeaves, the request is keyed to the last day of the
                    // chosen month.
                    DateTime dateTime = new DateTime(year, monthId, daysInMonth);
                    XElement leaveTemplateXEle = new XElement("Leaves",
                        new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RptHrNewLeaveEntryBalance)),
                        new XAttribute("EOIMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.LeaveSummaryDatewise)),
                        new XAttribute("EmployeeId", _leavesCalculationsData.EmployeeName.Id),
                        new XAttribute("MonthId", monthId),
                        new XAttribute("Year", year),
                        new XAttribute("CurrentMonthDate", dateTime),
                        new XAttribute("LeaveTypeId", data.LeaveType.Id));

                    string resultStr = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpGetLeaveNotApproved.ToString(),
                        leaveTemplateXEle, TalleTor.LandevelEnums.TransType.HrLeaveOpeningBalanceDateWise.ToString());

                    if (!string.IsNullOrEmpty(resultStr))
                    {
                        daysCount = Convert.ToDecimal(resultStr);
                    }
                }
            }
            catch { }
            return daysCount;
        }
    }
}
