/*
 * Backs an overtime attendance screen. It loads master lists for the header pickers, turns the
 * chosen header into a "Header" XML element for saving, and rebuilds header and body state from a
 * saved transaction's XML when a voucher is opened. Employee rows for the body grid come from one
 * stored-procedure call, filtered either by department, designation and pay location or by pay
 * location alone, and are appended to _bodyDataSource. _headerData is the shared state: its
 * Branch, PayLocation, Month and Date drive validation, the query parameters and the saved XML.
 * Header values are written and read back under the same attribute names, so Month, for example,
 * travels as "Broker".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia {
    public class OTAttendanceViewModel {
        public PayRollHeaderData _headerData;
        public OTAttendanceBodyData _bodyData;
        /// <summary>
        /// Rows bound to the body grid. The edit-load path and both employee queries add to it, and
        /// only the two query builders clear it first.
        /// </summary>
        public ObservableCollection<OTAttendanceBodyData> _bodyDataSource;
        public ObservableCollection<PayStructureComponentsData> _payStructureComponentsDataSource;

        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> DepartmentsList = new List<CommonMstData>();
        public List<CommonMstData> DesignationList = new List<CommonMstData>();
        public List<CommonMstData> EmployeeList = new List<CommonMstData>();
        public List<CommonMstData> PayStructureList = new List<CommonMstData>();
        public List<CommonMstData> PayComponentsList = new List<CommonMstData>();
        public List<CommonMstData> PayLocationList = new List<CommonMstData>();
        /// <summary>
        /// Unlike the other lists it has no initializer, so it is null until the constructor
        /// assigns it from the top-50 general masters query.
        /// </summary>
        public List<CommonMstData> LeaveTypesList;

        public List<int> SelectedDaysList = new List<int>();

        private ListHelper lh;

        public int _menuItemId;
        /// <summary>
        /// Holds 0 for a new voucher. HeaderFillingValues sets it from the TransId attribute only
        /// in edit mode, and the header XML writes it back out.
        /// </summary>
        public long _transId;

        /// <summary>
        /// Each master list is fetched here, so creating the view model makes one data-layer call
        /// per list type. BranchList is not among them and keeps only what callers put in it.
        /// </summary>
        public OTAttendanceViewModel(int menuItemId) {
            lh = new ListHelper();
            _menuItemId = menuItemId;

            _headerData = new PayRollHeaderData();
            _bodyData = new OTAttendanceBodyData();
            _bodyDataSource = new ObservableCollection<OTAttendanceBodyData>();
            _payStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();

            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.EXECUTIVE);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VOUCHERTYPE);
            DepartmentsList = lh.GetCommonMstDataList(MstTypeId.DEPARTMENTS);
            EmployeeList = lh.GetCommonMstDataList(MstTypeId.EMPLOYEE);
            PayStructureList = lh.GetCommonMstDataList(MstTypeId.PAYSTRUCTURE);
            PayComponentsList = lh.GetCommonMstDataList(MstTypeId.PAYCOMPONENT);
            DesignationList = lh.GetCommonMstDataList(MstTypeId.DESIGNATIONS);
            PayLocationList = lh.GetCommonMstDataList(MstTypeId.PAYLOCATIONS);
            LeaveTypesList = lh.GetTop50MastersFromDataBase(MstTypeId.LEAVETYPES, MasterType.GENERAL);
        }

        /// <summary>
        /// Builds the save payload by placing the screen's values into generic voucher columns.
        /// Every column this screen does not use is sent as 0, an empty string or the session
        /// default date. Branch, VoucherType, Executive, Department, Designation and PayLocation
        /// must all be non-null before calling, because each one's Id is read directly.
        /// </summary>
        public XElement GetHeaderDataXElementForPeriodicAttendance() {
            XElement headerXEle = new XElement("Header");
            // Designation travels as DivisionId, PayLocation as ProjectId and the month name as
            // Broker. HeaderFillingValues reads the same names back, so renaming an attribute on
            // one side breaks the round trip.
            XElement headerDataXEle = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _headerData.DateAsString),
                        new XAttribute("DueDate", LoginUserSession._defaultDate),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("LocationId", 0),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", 0),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("VATAccountId", 0),
                        new XAttribute("RoundoffAccountId", 0),
                        new XAttribute("TaxTypeId", 0),
                        new XAttribute("PriceListId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                        new XAttribute("ExecutiveId", _headerData.Executive.Id),
                        new XAttribute("DepartmentId", _headerData.Department.Id),
                        new XAttribute("DivisionId", _headerData.Designation.Id),
                        new XAttribute("ProjectId", _headerData.PayLocation.Id),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("OrderVNoId", 0),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", string.Empty),
                        new XAttribute("RefBillDate", LoginUserSession._defaultDate),
                        new XAttribute("LRNo", string.Empty),
                        new XAttribute("LRDate", LoginUserSession._defaultDate),
                        new XAttribute("Remarks", _headerData.Remarks),
                        new XAttribute("CSTAccountId", 0),
                        new XAttribute("TaxClassId", 0),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", _headerData.Month),
                        new XAttribute("Waybill", string.Empty),
                        new XAttribute("Vehicle", string.Empty),
                        new XAttribute("Driver", string.Empty),
                        new XAttribute("CurrencyId", 0),
                        new XAttribute("ExchangeRateTypeId", 0),
                        new XAttribute("ExchangeRate", 0M),
                        new XAttribute("BinId", 0),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            // Wrapping HeaderData in a Header element gives the shape that
            // FillValuesOfTheTransactionForTheEditedVoucherNo walks when loading, where tables are
            // matched by the name "Header".
            headerXEle.Add(headerDataXEle);

            return headerXEle;
        }

        /// <summary>
        /// Expects a root, then one child per transaction, then table elements. Only tables named
        /// Header or EmployeeAttendanceDailyBody are handled, and any other name is skipped without
        /// error.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode, List<XElement> dataXEleList) {
            foreach(XElement transXEle in editedDataXEle.Elements()) {
                foreach(XElement tablesXEle in transXEle.Elements()) {
                    if(tablesXEle.Name.ToString() == "Header") {
                        HeaderFillingValues(tablesXEle, editMode);
                    } else if(tablesXEle.Name.ToString() == "EmployeeAttendanceDailyBody") {
                        BodyFillingValuesForStudentAttendanceDaily(tablesXEle);
                    }
                }
            }
        }

        /// <summary>
        /// Applies every child element in turn, so with several children the last one's values win.
        /// editMode decides whether TransId is kept (edit) or reset to 0 (treated as new). In edit
        /// mode each element must carry TransId and Date, or reading their Value throws.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode) {
            foreach(XElement dataXEle in headerXEle.Elements()) {
                if(editMode) {
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);
                } else {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // When present, the Date attribute is applied again here and overrides the
                // DateTime.Now set in the non-edit branch. DateTime.Now remains only when the
                // element has no Date.
                if(dataXEle.Attribute("Date") != null) _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);
                // DueDate is read into Attendancefor. This reverses the header builder, which
                // always writes the session default date into DueDate.
                if(dataXEle.Attribute("DueDate") != null) _headerData.Attendancefor = Convert.ToDateTime(dataXEle.Attribute("DueDate").Value);
                if(dataXEle.Attribute("BranchId") != null) {
                    // Branch and PayLocation are looked up by id and then matched against their
                    // lists. The other pickers take the record from GetCommonMstData directly.
                    CommonMstData commonMstData = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(commonMstData, BranchList);
                }
                if(dataXEle.Attribute("ProjectId") != null) {
                    CommonMstData commonMstData = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProjectId").Value);
                    _headerData.PayLocation = lh.ValidateWithGivenIdAndList(commonMstData, PayLocationList);
                }
                if(dataXEle.Attribute("DepartmentId") != null) {
                    _headerData.Department = lh.GetCommonMstData(dataXEle.Attribute("DepartmentId").Value);
                }
                if(dataXEle.Attribute("DivisionId") != null) {
                    _headerData.Designation = lh.GetCommonMstData(dataXEle.Attribute("DivisionId").Value);
                }
                if(dataXEle.Attribute("ExecutiveId") != null) _headerData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                if(dataXEle.Attribute("VoucherTypeId") != null) _headerData.VoucherType = lh.GetCommonMstData(dataXEle.Attribute("VoucherTypeId").Value);
                // Month is restored from Broker, mirroring how the header builder stores it.
                if(dataXEle.Attribute("Broker") != null) _headerData.Month = dataXEle.Attribute("Broker").Value;
                if(dataXEle.Attribute("Remarks") != null) _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Each child element becomes one new row appended to _bodyDataSource without clearing it,
        /// so loading the same XML twice duplicates rows. The rows use student-attendance attribute
        /// names: RollNo feeds EmpNo and StudentId feeds the Employee record.
        /// </summary>
        private void BodyFillingValuesForStudentAttendanceDaily(XElement element) {
            foreach(XElement dataXEle in element.Elements()) {
                OTAttendanceBodyData bodyData = new OTAttendanceBodyData();
                if(dataXEle.Attribute("RollNo") != null) bodyData.EmpNo = dataXEle.Attribute("RollNo").Value;
                if(dataXEle.Attribute("StudentId") != null) bodyData.Employee = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("StudentId").Value);
                if(dataXEle.Attribute("Attendance") != null) bodyData.ButtonBinding = dataXEle.Attribute("Attendance").Value;
                if(dataXEle.Attribute("LineInfo") != null) bodyData.LineInfo = dataXEle.Attribute("LineInfo").Value;
                _bodyDataSource.Add(bodyData);
            }
        }

        public void ClearingTextFields() {
            _headerData.Remarks = string.Empty;
        }

        /// <summary>
        /// Minimal header check: Branch and PayLocation must both be selected with a positive Id. A
        /// selected record with Id 0 fails the same way as null.
        /// </summary>
        public bool ValidationForHeader() {
            if(_headerData.Branch != null && _headerData.PayLocation != null) {
                if(_headerData.Branch.Id > 0 && _headerData.PayLocation.Id > 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same rule as ValidationForHeader plus a non-empty Month, which GetMonthId needs for the
        /// employee queries.
        /// </summary>
        public bool HeaderDataValidation() {
            if(_headerData.Branch != null && _headerData.PayLocation != null && !string.IsNullOrEmpty(_headerData.Month)) {
                if(_headerData.Branch.Id > 0 && _headerData.PayLocation.Id > 0 && !string.IsNullOrEmpty(_headerData.Month)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps an English month name, matched exactly and case-sensitively, to 1 through 12. For
        /// example, "March" gives 3.
        /// </summary>
        public int GetMonthId(string month) {
            switch(month) {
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
                // Any other input, including null, "march" or "Mar", lands here and yields 1, so
                // an unrecognized month queries January.
                default: return 1;
            }
        }

        /// <summary>
        /// Department-and-designation variant. The query method clears the grid when its criteria
        /// are met, and AssignBodyDataSource then appends the returned employees.
        /// </summary>
        public void GetEmployeeInfoData() {
            XElement dataXEle = GetEmployeeInfoXeleOnDeptAndDesignationId();
            AssignBodyDataSource(dataXEle);
        }

        /// <summary>
        /// Pay-location-only variant of the same load, with the same clear-then-append order.
        /// </summary>
        public void GetEmployeesInfoByPayLocation() {
            XElement dataXEle = GetEmployeeInfoXeleOnLocationId();
            AssignBodyDataSource(dataXEle);
        }

        public XElement GetEmployeeInfoXeleOnDeptAndDesignationId() {
            // Department, designation and pay location all need a positive Id. Otherwise nothing
            // is cleared or queried, an empty Data element comes back, AssignBodyDataSource adds
            // no rows, and the grid keeps its old contents.
            if(_headerData.Department != null && _headerData.Designation != null && _headerData.Department.Id > 0 && _headerData.Designation.Id > 0 && _headerData.PayLocation != null && _headerData.PayLocation.Id > 0) {
                _bodyDataSource.Clear();
                // MonthId comes from the header month name and Year from the header date's year.
                // For example, Month "March" sends MonthId 3, with Year taken from
                // _headerData.Date.
                XElement employeeInfoXele = new XElement("EmployeeInfo",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.STUDENTREGISTRATION)),
                                            new XAttribute("DepartmentId", _headerData.Department.Id),
                                            new XAttribute("DesignationId", _headerData.Designation.Id),
                                            new XAttribute("PayLocationId", _headerData.PayLocation.Id),
                                            new XAttribute("MonthId", GetMonthId(_headerData.Month)),
                                            new XAttribute("Year", _headerData.Date.Year),
                                            new XAttribute("AttendanceMenuItemId", Convert.ToInt32(MenuItemId.STUDENTATTENDANCE)));

                // A non-empty reply is parsed as XML, so malformed text throws from XElement.Parse
                // instead of falling back to the empty Data element.
                string result = new DataConnHelper().GetResultFromDataBase(SPName.UP_GET_STUDENTS_ATTENDANCE.ToString(), employeeInfoXele, TransType.GETSTUDDETAILS.ToString());
                if(!string.IsNullOrEmpty(result)) {
                    XElement dataXEle = XElement.Parse(result);
                    if(dataXEle != null) {
                        return dataXEle;
                    }
                }
            }
            return new XElement("Data");
        }

        /// <summary>
        /// Same contract as the department variant, but only the pay location needs a positive Id
        /// before the grid is cleared and queried.
        /// </summary>
        public XElement GetEmployeeInfoXeleOnLocationId() {
            if(_headerData.PayLocation != null && _headerData.PayLocation.Id > 0) {
                _bodyDataSource.Clear();
                // Sends only pay location, month and year. The transaction type passed below is
                // GETSTUDENTEMP, where the department variant passes GETSTUDDETAILS to the same
                // stored procedure.
                XElement employeeInfoXele = new XElement("EmployeeInfo",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.EMPLOYEE)),
                                            new XAttribute("PayLocationId", _headerData.PayLocation.Id),
                                            new XAttribute("MonthId", GetMonthId(_headerData.Month)),
                                            new XAttribute("Year", _headerData.Date.Year),
                                            new XAttribute("AttendanceMenuItemId", Convert.ToInt32(MenuItemId.STUDENTATTENDANCE)));

                string result = new DataConnHelper().GetResultFromDataBase(SPName.UP_GET_STUDENTS_ATTENDANCE.ToString(), employeeInfoXele, TransType.GETSTUDENTEMP.ToString());
                if(!string.IsNullOrEmpty(result)) {
                    XElement dataXEle = XElement.Parse(result);
                    if(dataXEle != null) {
                        return dataXEle;
                    }
                }
            }
            return new XElement("Data");
        }

        /// <summary>
        /// Turns each child of the reply into one appended row. A null or childless element adds
        /// nothing, which is how the empty Data fallback leaves the grid untouched.
        /// </summary>
        private void AssignBodyDataSource(XElement dataXEle) {
            if(dataXEle != null && dataXEle.HasElements) {
                foreach(XElement empDataXEle in dataXEle.Elements()) {
                    OTAttendanceBodyData bodyData = new OTAttendanceBodyData();
                    if(empDataXEle.Attribute("EmpNo") != null) bodyData.EmpNo = empDataXEle.Attribute("EmpNo").Value;
                    // Each row makes its own master lookup by EmployeeId, so a reply of N
                    // employees makes N calls to GetMasterDataFromDataBaseUsingMstId.
                    if(empDataXEle.Attribute("EmployeeId") != null) bodyData.Employee = lh.GetMasterDataFromDataBaseUsingMstId(empDataXEle.Attribute("EmployeeId").Value);
                    if(empDataXEle.Attribute("JoiningDate") != null) bodyData.JoiningDate = Convert.ToDateTime(empDataXEle.Attribute("JoiningDate").Value);
                    // Day, Month and Year are copied from JoiningDate even when the JoiningDate
                    // attribute is missing. In that case they take whatever value JoiningDate
                    // already held on the freshly created row.
                    bodyData.Day = bodyData.JoiningDate.Day; bodyData.Month = bodyData.JoiningDate.Month;
                    bodyData.Year = bodyData.JoiningDate.Year;
                    _bodyDataSource.Add(bodyData);
                }
            }
        }
    }
}
