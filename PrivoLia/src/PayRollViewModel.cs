/*
 * Holds the screen state for payroll attendance and overtime entry: header choices, grid rows,
 * master lists and colour settings. It turns that state into XML for the database layer and reads
 * saved voucher XML back into it. Attendance headers reuse a general voucher layout, so some
 * payroll values travel in slots with unrelated names, such as the pay location in ProjectId and
 * the month in Broker. HeaderFillingValues reads those same slots back. Employee grid queries
 * clear _bodyDataSource only when their required header choices are set; otherwise the grid is
 * kept. GetCurrentMonthLeaves sets IsYearlyLeaveType on the component, and GetEMPOpeningLeaves
 * then uses that flag to pick between a yearly and a monthly opening query.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class PayRollViewModel
    {

        #region Varaiables and Properties

        /// <summary>
        /// Header choices shared by every XML builder and validator here; the builders read .Id of
        /// several members without a null check, so those members must be set before building.
        /// </summary>
        public PayRollHeaderData _headerData;
        public PayRollAttendanceBodyData _bodyData;

        /// <summary>
        /// Grid rows; filled by AssignBodyDataSource and by reloading a saved voucher, and read row
        /// by row by GetStudentAttendanceDailyBodyDataXele.
        /// </summary>
        public ObservableCollection<PayRollAttendanceBodyData> _bodyDataSource;

        public ObservableCollection<PayStructureComponentsData> _payStructureComponentsDataSource;

        /// <summary>
        /// Starts empty and the constructor doesn't fill it, yet HeaderFillingValues checks a
        /// reloaded branch against it, so it must be filled before a voucher is reloaded.
        /// </summary>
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
        /// Like BranchList, this starts empty here and is the list HeaderFillingValues searches
        /// when restoring StaffGroup from VATAccountId.
        /// </summary>
        public List<CommonMstData> StaffGroupList = new List<CommonMstData>();

        /// <summary>
        /// The months HeaderFillingValues searches by Id to restore HeaderMonth; while it is empty,
        /// a reload leaves HeaderMonth unchanged.
        /// </summary>
        public List<MstType> monthsList = new List<MstType>();
        public List<int> SelectedDaysList = new List<int>();

        public List<CommonMstData> LeaveTypesList;
        ListHelper lh;
        /// <summary>
        /// Sent as MenuItemId on every header and body row this class builds.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Written into every header and body XML; HeaderFillingValues sets it from TransId in edit
        /// mode and resets it to 0 otherwise.
        /// </summary>
        public long _transId;

        public List<ColorSettingData> colorSettingList;
        #endregion

        #region CommonWorks
        /// <summary>
        /// Each master list is loaded once, when the view model is built, and stays as loaded
        /// unless other code replaces it.
        /// </summary>
        public PayRollViewModel(int menuItemId)
        {
            lh = new ListHelper();

            _menuItemId = menuItemId;
            _headerData = new PayRollHeaderData();
            _bodyData = new PayRollAttendanceBodyData();
            _bodyDataSource = new ObservableCollection<PayRollAttendanceBodyData>();

            _payStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();

            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Users);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
            DepartmentsList = lh.GetCommonMstDataList(MstTypeId.Department);
            EmployeeList = lh.GetCommonMstDataList(MstTypeId.Employee);
            PayStructureList = lh.GetCommonMstDataList(MstTypeId.PayStructure);
            PayComponentsList = lh.GetCommonMstDataList(MstTypeId.PayComponents);
            DesignationList = lh.GetCommonMstDataList(MstTypeId.Designation);

            PayLocationList = lh.GetCommonMstDataList(MstTypeId.PayLocation);
            // Leave types come from a different helper call than the other masters, with
            // MasterType.Group as an extra argument.
            LeaveTypesList = lh.GetTop50MastersFromDataBase(MstTypeId.LeaveType, MasterType.Group);

            // Colour settings are fetched during construction, so each new view model makes one
            // extra database call.
            colorSettingList = GetColorSettingData();
        }
        #endregion

        #region GetColorSettingData
        /// <summary>
        /// Sends an empty Data element, so the stored procedure gets no filter, and builds one
        /// ColorSettingData per returned setting; an empty or null reply gives an empty list.
        /// </summary>
        public List<ColorSettingData> GetColorSettingData()
        {
            List<ColorSettingData> colorSettingDataList = new List<ColorSettingData>();
            XElement xen = new XElement("Data");


            DataConnHelper dconn = new DataConnHelper();
            string resultXML = dconn.GetResultFromDataBase(SPName.SP_PayRoll_ColorSettings.ToString(), xen, TransType.PayRollColorSettings.ToString());

            if (!string.IsNullOrEmpty(resultXML))
            {
                XElement responseData = XElement.Parse(resultXML);
                if (responseData != null && responseData.HasElements)
                {
                    // Walks exactly three levels under the root: root children, their children,
                    // then elements named PayRollColorSettings, and takes every child of those as
                    // one setting; settings at any other depth are ignored.
                    List<XElement> xelectEleList = responseData.Elements().Elements().Elements("PayRollColorSettings").Elements().ToList();
                    if (xelectEleList != null && xelectEleList.Count > 0)
                    {
                        foreach (var item in xelectEleList)
                        {
                            ColorSettingData csd = new ColorSettingData();
                            // Type, Color and HColor are read through .Value with no null check,
                            // so each setting element must carry all three attributes or the loop
                            // throws.
                            csd.Code = item.Attribute("Type").Value;
                            csd.Color = item.Attribute("Color").Value;
                            csd.HColor = item.Attribute("HColor").Value;
                            colorSettingDataList.Add(csd);
                        }
                    }
                }
            }
            return colorSettingDataList;
        }
        #endregion

        #region GetHeaderDataXElement
        /// <summary>
        /// Builds the plain payroll header; Branch, Department, Designation, VoucherType and
        /// Executive must be non-null, and Remarks must not be null because an XAttribute can't
        /// hold a null value.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement xEle = new XElement("Header");
            XElement element = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("Month", _headerData.Month),
                new XAttribute("DepartmentId", _headerData.Department.Id),
                new XAttribute("DesignationId", _headerData.Designation.Id),
                new XAttribute("VoucherType", _headerData.VoucherType.Id),
                new XAttribute("Executive", _headerData.Executive.Id),
                new XAttribute("Remarks", _headerData.Remarks)
                );
            xEle.Add(element);
            return xEle;
        }

        /// <summary>
        /// Its attribute names are the same as GetHeaderDataXElementForDailyAttendance uses, so
        /// both attendance kinds can share one reader; unused slots are filled with 0, empty
        /// strings or the session default date.
        /// </summary>
        public XElement GetHeaderDataXElementForPeriodicAttendance()
        {
            XElement xEle = new XElement("Header");
            // Payroll values sit in reused slots: Designation in DivisionId, PayLocation in
            // ProjectId and HeaderMonth.Id in Broker; HeaderFillingValues maps these slots back to
            // the same fields, so renaming one on either side breaks reloading. PayLocation and
            // HeaderMonth must be set here, which HeaderDataValidation checks.
            XElement element = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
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
                new XAttribute("Broker", _headerData.HeaderMonth.Id),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 0m),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)

                );
            xEle.Add(element);
            return xEle;
        }

        /// <summary>
        /// Differs from the periodic header in four slots: DueDate carries the attendance date,
        /// VATAccountId carries StaffGroup.Id, DivisionId is 0 and Broker is an empty string.
        /// </summary>
        public XElement GetHeaderDataXElementForDailyAttendance()
        {
            XElement xEle = new XElement("Header");
            // StaffGroup must be non-null here, which ValidationForStaffHeader checks together
            // with Branch.
            XElement element = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                
                new XAttribute("DueDate", _headerData.AttendanceforAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", _headerData.StaffGroup.Id),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),                
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.Department.Id), 
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", _headerData.PayLocation.Id),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", string.Empty),
                new XAttribute("RefBillDate",LoginUserSession._defaultDate),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", LoginUserSession._defaultDate),
                new XAttribute("Remarks", _headerData.Remarks),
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
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)

                );
            xEle.Add(element);
            return xEle;
        }



        /// <summary>
        /// Emits one element per grid row, in grid order, carrying the header attendance date.
        /// </summary>
        public XElement GetStudentAttendanceDailyBodyDataXele()
        {
            XElement xEleMain = new XElement("EmployeeAttendanceDailyBody");
            // Running row number sent as RNo; it starts at 0 and goes up before each row is
            // written, so the first row gets RNo 1 and the fifth gets 5.
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                // count is below the row total for every row reached in the loop, so every row is
                // written.
                if (count < _bodyDataSource.Count)
                {
                    count++;
                    // EmpNo goes out as RollNo and Employee.Id as StudentId;
                    // BodyFillingValuesForStudentAttendanceDaily reads these same names back, and
                    // each row's Employee must be non-null.
                    XElement element = new XElement("EmployeeAttendanceDailyBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", count),
                        new XAttribute("RollNo", item.EmpNo),
                        new XAttribute("StudentId", item.Employee.Id),
                        new XAttribute("AttendanceDate", _headerData.AttendanceforAsString),
                        new XAttribute("Attendance", item.ButtonBinding),
                        new XAttribute("LineInfo", item.LineInfo)
                        );
                    xEleMain.Add(element);
                }
            }
            return xEleMain;
        }

        /// <summary>
        /// Builds a single overtime record from header fields alone and ignores the grid; Branch,
        /// Employee and Executive must be set, and Remarks must not be null.
        /// </summary>
        public XElement GetEmployeeOtXElement()
        {
            XElement xEle = new XElement("EmployeeOT");
            XElement element = new XElement("EmployeeOTData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("Month", _headerData.Month),
                new XAttribute("EmployeeId", _headerData.Employee.Id),
                new XAttribute("OTDate",_headerData.OTDateAsString),
                new XAttribute("Day",_headerData.Day),
                new XAttribute("fromHrs",_headerData.FromHrs),
                new XAttribute("Tohrs",_headerData.ToHrs),
                new XAttribute("Duration",_headerData.Duration),
                new XAttribute("SalPayTimes" ,_headerData.SalPaytimes),
                new XAttribute("AmountPerHr",_headerData.AmountperHr),
                new XAttribute("total",_headerData.Total),
                new XAttribute("Executive", _headerData.Executive.Id),
                new XAttribute("Remarks", _headerData.Remarks));
            xEle.Add(element);
            return xEle;
        }
        #endregion

        #region FillinValuesForEditedVoucher

        /// <summary>
        /// Reloads a saved voucher: header data goes to HeaderFillingValues and daily attendance
        /// rows to BodyFillingValuesForStudentAttendanceDaily. Elements with other names are
        /// skipped, and the dataXEleList argument isn't read.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode, List<XElement> dataXEleList)
        {
            // Sections are expected two levels below the argument: its children are response
            // elements, and their children are the named sections.
            foreach (XElement responseElement in editedDataXEle.Elements())
            {
                foreach (XElement element in responseElement.Elements())
                {
                    // Names are compared exactly and are case-sensitive, so they must match what
                    // GetHeaderDataXElementForDailyAttendance and
                    // GetStudentAttendanceDailyBodyDataXele write.
                    if (element.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(element, editMode);
                    }
                    else if (element.Name.ToString() == "EmployeeAttendanceDailyBody")
                    {
                        BodyFillingValuesForStudentAttendanceDaily(element);
                    }
                    
                    
                }
            }
        }

        /// <summary>
        /// Copies attributes of each child of the Header element into _headerData. With more than
        /// one child, each overwrites the last, and a missing attribute leaves its field as it was.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode TransId and Date are read through .Value, so both attributes must
                // be present or this throws.
                if (editMode)
                {
                    this._transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    this._headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    // Outside edit mode the voucher is treated as new: _transId becomes 0 and the
                    // date becomes now.
                    this._transId = 0;
                    this._headerData.Date = DateTime.Now;
                }

                // This runs in both modes, so a Date attribute replaces the DateTime.Now set just
                // above; in non-edit mode the date is now only when the XML has no Date.
                if (headerDataXEle.Attribute("Date") != null)
                    this._headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);

                // DueDate is the slot the daily header uses for the attendance date, so it
                // restores Attendancefor.
                if (headerDataXEle.Attribute("DueDate") != null)
                    this._headerData.Attendancefor = Convert.ToDateTime(headerDataXEle.Attribute("DueDate").Value);

                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    // Branch and PayLocation are looked up by id in the database and then passed
                    // with their lists through ValidateWithGivenIdAndList, while Department,
                    // Designation, Executive and VoucherType are looked up by id alone.
                    CommonMstData commonMstData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    this._headerData.Branch = lh.ValidateWithGivenIdAndList(commonMstData, BranchList);
                }

                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    CommonMstData commonMstData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ProjectId").Value);
                    this._headerData.PayLocation = lh.ValidateWithGivenIdAndList(commonMstData, PayLocationList);
                }


                // VATAccountId is the daily header's slot for the staff group, and it is resolved
                // against StaffGroupList rather than the database.
                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                   this._headerData.StaffGroup = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("VATAccountId").Value, StaffGroupList);
                }
                

                if (headerDataXEle.Attribute("DepartmentId") != null)
                {
                    _headerData.Department = lh.GetCommonMstData(headerDataXEle.Attribute("DepartmentId").Value);
                }

                // DivisionId carries the designation in the periodic header; the daily header
                // writes 0 there.
                if (headerDataXEle.Attribute("DivisionId") != null)
                {
                    _headerData.Designation = lh.GetCommonMstData(headerDataXEle.Attribute("DivisionId").Value);
                }

                if (headerDataXEle.Attribute("ExecutiveId") != null)
                    this._headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);

                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                    this._headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);

                if (headerDataXEle.Attribute("Broker") != null)
                {
                    // Broker carries the month id in the periodic header. The value goes through
                    // Convert.ToInt32, so it must be numeric text; it is then matched by Id in
                    // monthsList.
                    List<MstType> mst= monthsList.Where(x => x.Id.Equals(Convert.ToInt32(headerDataXEle.Attribute("Broker").Value))).ToList();
                     // When no month matches, HeaderMonth keeps its earlier value.
                     if (mst!=null && mst.Count > 0)
                    this._headerData.HeaderMonth = (mst[0]);
                }
                    
                if (headerDataXEle.Attribute("Remarks") != null)
                    this._headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;

            }
        }

        /// <summary>
        /// Turns each child of the daily body into a grid row using the attribute names the body
        /// builder writes; any attribute that is absent leaves that field at its default.
        /// </summary>
        private void BodyFillingValuesForStudentAttendanceDaily(XElement element)
        {
            foreach (XElement employeeBodyData in element.Elements())
            {
                PayRollAttendanceBodyData empBody = new PayRollAttendanceBodyData();
                if (employeeBodyData.Attribute("RollNo") != null)
                    empBody.EmpNo = employeeBodyData.Attribute("RollNo").Value;

                if (employeeBodyData.Attribute("StudentId") != null)
                    empBody.Employee = lh.GetMasterDataFromDataBaseUsingMstId(employeeBodyData.Attribute("StudentId").Value);

                if (employeeBodyData.Attribute("Attendance") != null)
                    empBody.ButtonBinding = employeeBodyData.Attribute("Attendance").Value;

                if (employeeBodyData.Attribute("LineInfo") != null)
                    empBody.LineInfo =  employeeBodyData.Attribute("LineInfo").Value;


                // Rows are appended and the grid isn't cleared here, so reloading into a grid that
                // already has rows adds to it.
                _bodyDataSource.Add(empBody);
            }
        }
       


        #endregion

        #region ClearingTextFields
        /// <summary>
        /// Resets only the month, department, designation, executive, voucher type and remarks;
        /// Branch, PayLocation, StaffGroup, Employee and dates stay. The header builders read .Id
        /// of several reset fields, so those must be chosen again before building.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.HeaderMonth = null;
            _headerData.Department = null;
            _headerData.Designation = null;
            _headerData.Executive = null;
            _headerData.VoucherType = null;
            _headerData.Remarks = string.Empty;
        }
        #endregion

        #region ValidationSecttion
        /// <summary>
        /// True only when Branch and PayLocation are both set with ids above 0; a null or id of 0
        /// for either gives false.
        /// </summary>
        public bool ValidationForHeader()
        {
            if (_headerData.Branch != null && _headerData.PayLocation != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.PayLocation.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The staff variant checks StaffGroup in place of PayLocation, which the daily header
        /// needs for VATAccountId.
        /// </summary>
        public bool ValidationForStaffHeader()
        {
            if (_headerData.Branch != null && _headerData.StaffGroup != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.StaffGroup.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds HeaderMonth to the checks in ValidationForHeader; the periodic header reads
        /// HeaderMonth.Id for Broker.
        /// </summary>
        public bool HeaderDataValidation()
        {
            if (_headerData.Branch != null && _headerData.PayLocation != null && _headerData.HeaderMonth != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.PayLocation.Id > 0 && _headerData.HeaderMonth.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region CommomMethods
        /// <summary>
        /// Maps an English month name to 1–12 by exact, case-sensitive match, so "March" gives 3.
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
                    
                // Any other input, including "march", an empty string or null, falls here and
                // gives 1, so callers can't tell January from an unknown name.
                default:
                    return 1;
            }
        }

        #endregion

        #region EmpInfoPart

        /// <summary>
        /// Queries by department, designation and pay location, then appends each returned employee
        /// to the grid.
        /// </summary>
        public void GetEmployeeInfoData()
        {
            XElement employeeInfoXele = GetEmployeeInfoXeleOnDeptAndDesignationId();
            AssignBodyDataSource(employeeInfoXele);
        }

        /// <summary>
        /// Same flow as GetEmployeeInfoData but filtered only by pay location and month.
        /// </summary>
        public void GetEmployeesInfoByPayLocation()
        {
            XElement employeeInfoXele = GetEmployeeInfoXeleOnLocationId();
            AssignBodyDataSource(employeeInfoXele);
        }
        #endregion

        #region EmpInfoPart

        /// <summary>
        /// This queries only when department, designation and pay location are all chosen with ids
        /// above 0 and a month is chosen. In that case the grid is cleared before the query. Otherwise the grid is left
        /// alone and an empty "Data" element is returned.
        /// </summary>
        public XElement GetEmployeeInfoXeleOnDeptAndDesignationId()
        {
            // The header date's year is sent with the month, so the date must lie in the wanted
            // year.
            if (_headerData.Department != null && _headerData.Designation != null && 
                _headerData.Department.Id > 0 && _headerData.Designation.Id > 0&& _headerData.PayLocation != null && _headerData.PayLocation.Id > 0 && _headerData.HeaderMonth != null)
            {
                // Clearing happens before the database call, so if the call returns nothing the
                // grid ends up empty.
                _bodyDataSource.Clear();
                XElement xEle = new XElement("EmployeeInfo",
                new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Employee)),
                new XAttribute("DepartmentId", _headerData.Department.Id),
                new XAttribute("DesignationId", _headerData.Designation.Id),
                new XAttribute("PayLocationId", _headerData.PayLocation.Id),
                new XAttribute("MonthId", _headerData.HeaderMonth.Id),
                new XAttribute("Year", _headerData.Date.Year),
                new XAttribute("AttendanceMenuItemId", Convert.ToInt32(MenuItemId.DailyEmployeeAttendanceEntry))
                );
                DataConnHelper dch = new DataConnHelper();
                // The root of the reply is returned as is, and AssignBodyDataSource treats each of
                // its direct children as one employee.
                string result = dch.GetResultFromDataBase(SPName.SP_PayRoll_Masters.ToString(), xEle, TransType.FillingEmpInfoByDeptAndDesignationId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement responseData = XElement.Parse(result);
                    if (responseData != null)
                    {
                        return responseData;
                    }
                }
            }
            // An empty Data element has no children, so AssignBodyDataSource adds nothing and any
            // rows already in the grid stay.
            return new XElement("Data");
        }

        /// <summary>
        /// This queries only when a pay location with an id above 0 and a month are chosen, and then the grid is
        /// cleared. Otherwise the grid is untouched and an empty "Data" element is returned.
        /// </summary>
        public XElement GetEmployeeInfoXeleOnLocationId()
        {
            // Needs only a pay location with an id above 0 and a month; department and designation
            // are ignored.
            if (_headerData.PayLocation != null && _headerData.PayLocation.Id > 0 && _headerData.HeaderMonth != null)
            {
                _bodyDataSource.Clear();
                XElement xEle = new XElement("EmployeeInfo",
                new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Employee)),
                new XAttribute("PayLocationId", _headerData.PayLocation.Id),
                new XAttribute("MonthId", _headerData.HeaderMonth.Id),
                new XAttribute("Year", _headerData.Date.Year),
                new XAttribute("AttendanceMenuItemId", Convert.ToInt32(MenuItemId.DailyEmployeeAttendanceEntry))
                );
                DataConnHelper dch = new DataConnHelper();
                // Uses a different stored procedure and transaction type from the department and
                // designation query, but the reply is read the same way.
                string result = dch.GetResultFromDataBase(SPName.SP_Employee_Payroll_Information.ToString(), xEle, TransType.FillingEmpInfoByPayLocationId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement responseData = XElement.Parse(result);
                    if (responseData != null)
                    {
                        return responseData;
                    }
                }
            }
            return new XElement("Data");
        }

        /// <summary>
        /// Each child of the reply becomes a new grid row holding employee number, employee master,
        /// joining date and its day, month and year parts.
        /// </summary>
        private void AssignBodyDataSource(XElement dataXEle)
        {
            // A null or childless element adds nothing and leaves the grid as it was.
            if (dataXEle != null && dataXEle.HasElements)
            {
                foreach (var item in dataXEle.Elements())
                {
                    PayRollAttendanceBodyData payRollAttendanceBodyData =new PayRollAttendanceBodyData();
                    if (item.Attribute("EmpNo") != null)
                        payRollAttendanceBodyData.EmpNo = item.Attribute("EmpNo").Value;

                    if (item.Attribute("EmployeeId") != null)
                        payRollAttendanceBodyData.Employee = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("EmployeeId").Value);

                    // The joining date goes through Convert.ToDateTime, which uses the current
                    // culture, so the reply's date text must parse in that culture.
                    if (item.Attribute("JoiningDate") != null)
                        payRollAttendanceBodyData.JoiningDate =  Convert.ToDateTime(item.Attribute("JoiningDate").Value);

                    // Day, Month and Year are taken from JoiningDate even when the attribute was
                    // absent; that row then shows the parts of JoiningDate's default value.
                    payRollAttendanceBodyData.Day = payRollAttendanceBodyData.JoiningDate.Day;
                    payRollAttendanceBodyData.Month = payRollAttendanceBodyData.JoiningDate.Month;
                    payRollAttendanceBodyData.Year = payRollAttendanceBodyData.JoiningDate.Year;

                    _bodyDataSource.Add(payRollAttendanceBodyData);
                }
            }
        }

        #endregion

        #region GetLeavesDatas
        /// <summary>
        /// Returns the leave days the database holds for the component's employee and leave type,
        /// or 0 when the leave type id isn't above 0 or the reply is empty.
        /// </summary>
        public decimal GetCurrentMonthLeaves(PayStructureComponentsData data)
        {
            decimal leaves = 0;
            // LeaveType and, when this branch runs, Employee must be non-null, since their .Id is
            // read directly.
            if (data.LeaveType.Id > 0)
            {
                XElement dataXEle = new XElement("Leaves",
                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EmployeeLeaveEntry)),
                                    new XAttribute("EmployeeId", data.Employee.Id),
                                    new XAttribute("LeaveTypeId", data.LeaveType.Id));

                DataConnHelper dataConnHelper = new DataConnHelper();
                // Only employee and leave type are sent; no month or year goes with this request.
                string responseXMLString = dataConnHelper.GetResultFromDataBase(SPName.SP_PayRoll_Masters.ToString(), dataXEle, TransType.GettingLeaveDetails.ToString());
                if (!string.IsNullOrEmpty(responseXMLString))
                {
                    XElement responseData = XElement.Parse(responseXMLString);
                    if (responseData != null)
                    {
                        if (responseData.Attribute("Days") != null)
                        {
                            // Days is read from the reply's root attribute; text that doesn't
                            // parse leaves the result at 0.
                            decimal.TryParse(responseData.Attribute("Days").Value, out leaves);
                        }
                        if (responseData.Attribute("IsYearly") != null)
                        {
                            int isyearly = 0;
                            int.TryParse(responseData.Attribute("IsYearly").Value, out isyearly);
                            // Side effect: GetEMPOpeningLeaves reads IsYearlyLeaveType to choose
                            // its query, so call this method first for the same component. An
                            // unparsable IsYearly value sets the flag to 0.
                            data.IsYearlyLeaveType = isyearly;
                        }
                    }
                }
            }
            return leaves;
        }

        /// <summary>
        /// Returns the opening leave balance for the header month and year, choosing the yearly or
        /// monthly query by the component's IsYearlyLeaveType.
        /// </summary>
        public decimal GetEMPOpeningLeaves(PayStructureComponentsData data)
        {
            decimal leaves = 0;
            // GetMonthId returns 1–12 for any input, so the monthId > 0 check below always passes
            // and an unknown month name is treated as January.
            int monthId = GetMonthId(_headerData.Month);
            int year = _headerData.Date.Year;

            // Computed before the id checks; the header date's year is always a valid DateTime
            // year, so DaysInMonth accepts it. For "April" this gives 30.
            var days = DateTime.DaysInMonth(year,monthId);

            if (data.LeaveType.Id > 0 && data.Employee.Id > 0 && monthId > 0 && year > 0)
            {

                // The last day of the chosen month, e.g. the 30th for April or the 29th for
                // February in a leap year, sent as CurrentMonthDate.
                DateTime currentmonthDate = new DateTime(year, monthId, days);
                XElement dataXEle = new XElement("Leaves",
                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EmployeeOpeningLeaveEntry)),
                                    new XAttribute("EOIMenuItemId", Convert.ToInt32(MenuItemId.EmployeeLeaveEntry)),
                                    new XAttribute("EmployeeId", data.Employee.Id),
                                    new XAttribute("MonthId", monthId),
                                    new XAttribute("Year", year),
                                    new XAttribute("CurrentMonthDate", currentmonthDate),
                                    new XAttribute("LeaveTypeId", data.LeaveType.Id));

                DataConnHelper dataConnHelper = new DataConnHelper();
                string result = string.Empty;
                    // Any value above 0 selects the yearly opening; 0 or a negative value selects
                    // the monthly one. Both use the same stored procedure and request.
                    if(data.IsYearlyLeaveType>0)
                {
                   result = dataConnHelper.GetResultFromDataBase(SPName.SP_Employee_Payroll_OpeningInformation.ToString(), dataXEle, TransType.GettingYearlyLeaveOpening.ToString());
                }
                else
                     result = dataConnHelper.GetResultFromDataBase(SPName.SP_Employee_Payroll_OpeningInformation.ToString(), dataXEle, TransType.GettingMonthlyLeaveOpenings.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // The reply is a plain number, not XML; text that doesn't parse leaves the
                    // balance at 0.
                    decimal.TryParse(result, out leaves);

                }
            }
            return leaves;
        }

        /// <summary>
        /// Returns the leave days taken in the header month and year for the component's employee
        /// and leave type, or 0 when any id isn't above 0.
        /// </summary>
        public decimal GetCurrentMonthLeavesTaken(PayStructureComponentsData data)
        {
            decimal leavesTaken = 0;
            // Same month resolution as GetEMPOpeningLeaves: a month name GetMonthId doesn't know
            // is sent as month 1.
            int monthId = GetMonthId(_headerData.Month);
            int year = _headerData.Date.Year;
            if (data.LeaveType.Id > 0 && data.Employee.Id > 0 && monthId > 0 && year > 0)
            {
                XElement dataXEle = new XElement("Leaves",
                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EmployeeLeaveEntry)),
                                    new XAttribute("EmployeeId", data.Employee.Id),
                                    new XAttribute("LeaveTypeId", data.LeaveType.Id),
                                    new XAttribute("MonthId",monthId),
                                    new XAttribute("Year",year));
                DataConnHelper dataConnHelper = new DataConnHelper();
                string responseXMLString = dataConnHelper.GetResultFromDataBase(SPName.SP_PayRoll_Masters.ToString(), dataXEle, TransType.GettingLeaveTakenDetails.ToString());
                if (!string.IsNullOrEmpty(responseXMLString))
                {
                    // Unlike the opening query, Convert.ToDecimal uses the current culture and
                    // throws FormatException on non-numeric text, so the reply must be a bare
                    // number in that culture.
                    leavesTaken = Convert.ToDecimal( responseXMLString);
                }
            }
            return leavesTaken;
        }
        #endregion
    }
}
