/*
 * Backs an entry screen for ad hoc earnings and deductions: it holds header fields, a grid of body
 * rows and a one-row footer of totals. The header is written to XML by
 * GetHeaderDataXElementForPeriodicAttendance and read back by HeaderFillingValues through the same
 * Header, child, attribute shape, with some values kept under attribute names that differ from
 * their fields. Employee lookups build an EmployeeInfo request from the header, clear the grid and
 * return the database reply. Validation methods check the header and the body rows, and
 * UpdateFooterData recomputes the totals from the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.XPath;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;


namespace PrivoLia
{
    public class AdhocEarDedViewModel 
    {
        public PayRollHeaderData _headerData;
        public AdhocEarDedSummaryData _footerData;
        public AdhocEarDedBodyData bodyData;

        public ObservableCollection<AdhocEarDedBodyData> _bodyDataSource;
        public ObservableCollection<AdhocEarDedSummaryData> _footerDataSource;

        /// <summary>
        /// HeaderFillingValues matches fetched branch and pay location records against these master
        /// lists; the constructor loads the employee, pay component and pay location lists.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> EmployeeList = new List<CommonMstData>();
        public List<CommonMstData> PayComponentsList = new List<CommonMstData> ();
        public List<CommonMstData> PayLocationList = new List<CommonMstData>();
        public List<int> SelectedDaysList = new List<int>();
        

        ListHelper lh;
        public int _menuItemId;
        /// <summary>
        /// Written into the header XML; it is set to 0 for a new entry and taken from the loaded
        /// XML in edit mode.
        /// </summary>
        public long _transId;

        public AdhocEarDedViewModel(int menuItemId)
        {
            lh = new ListHelper();
            _menuItemId = menuItemId;

            _headerData = new PayRollHeaderData();
            bodyData = new AdhocEarDedBodyData(this);
            _footerData = new AdhocEarDedSummaryData();

            _bodyDataSource = new ObservableCollection<AdhocEarDedBodyData>();
            // The grid starts with one blank row built from this view model, a separate object
            // from the bodyData field.
            _bodyDataSource.Add(new AdhocEarDedBodyData(this));
            _footerDataSource = new ObservableCollection<AdhocEarDedSummaryData>();
            // The footer collection holds the same object as _footerData, so the totals set by
            // UpdateFooterData appear in it.
            _footerDataSource.Add(_footerData);
            EmployeeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.EMPLOYEE);
            PayComponentsList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PAYCOMPONENTS);
            PayLocationList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PAYLOCATION);
        }

        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            AdhocEarDedBodyData abd = new AdhocEarDedBodyData(this);
            _bodyDataSource.Add(abd);
        }

        /// <summary>
        /// Produces a Header element holding one HeaderData element, the shape HeaderFillingValues
        /// walks when loading. Only the transaction id, date, branch, voucher type, executive,
        /// department, designation, pay location, remarks and month come from this screen; the
        /// other account, tax and transport fields are fixed at 0, an empty string or the session
        /// default date.
        /// </summary>
        public XElement GetHeaderDataXElementForPeriodicAttendance()
        {
            XElement xele_HDE = new XElement("Header");
            // Designation is written as DivisionId, pay location as ProjectId and the month name
            // as Broker; HeaderFillingValues reads them back under the same names, so renaming one
            // side breaks loading.
            XElement xele_HD = new XElement("HeaderData",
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
                new XAttribute("Broker", _headerData.Month),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 0.0M),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
            );

            xele_HDE.Add(xele_HD);
            return xele_HDE;
        }

        /// <summary>
        /// Walks two levels below the root element and passes each element named Header to
        /// HeaderFillingValues along with the edit flag.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode, List<XElement> dataXEleList)
        {
            foreach (XElement xmainEle in editedDataXEle.Elements())
            {
                foreach (XElement xele in xmainEle.Elements())
                {
                    if (xele.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(xele, editMode);
                    }                    
                    else if (xele.Name.ToString() == "EmployeeAttendanceDailyBody")
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Applies each child element's attributes to the header fields; an absent attribute leaves
        /// its field as it was. If a Header has several children, later ones overwrite values set
        /// by earlier ones.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                // In edit mode the transaction id and date come from the XML; otherwise the id is
                // reset to 0 and the date starts as the current time.
                if (editMode)
                {
                    _transId = Convert.ToInt64(xele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xele.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // A Date attribute overrides the date set above in either mode, so in non-edit
                // mode the current time is kept only when Date is absent.
                if (xele.Attribute("Date") != null)
                    _headerData.Date = Convert.ToDateTime(xele.Attribute("Date").Value);

                if (xele.Attribute("DueDate") != null)
                    _headerData.Attendancefor = Convert.ToDateTime(xele.Attribute("DueDate").Value);

                // Branch and pay location ids are first resolved to master records from the
                // database, then passed through ValidateWithGivenIdAndList with the matching list;
                // department, designation, executive and voucher type are resolved by
                // GetCommonMstData alone.
                if (xele.Attribute("BranchId") != null)
                {
                    CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(cmd, BranchList);
                }

                if (xele.Attribute("ProjectId") != null)
                {
                    CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProjectId").Value);
                    _headerData.PayLocation = lh.ValidateWithGivenIdAndList(cmd, PayLocationList);
                }

                if(xele.Attribute("DepartmentId")!=null)
                {
                    _headerData.Department = lh.GetCommonMstData(xele.Attribute("DepartmentId").Value);
                }

                if (xele.Attribute("DivisionId") != null)
                {                 
                    _headerData.Designation = lh.GetCommonMstData(xele.Attribute("DivisionId").Value);
                }

                if (xele.Attribute("ExecutiveId") != null)
                    _headerData.Executive = lh.GetCommonMstData(xele.Attribute("ExecutiveId").Value);

                if (xele.Attribute("VoucherTypeId") != null)
                    _headerData.VoucherType = lh.GetCommonMstData(xele.Attribute("VoucherTypeId").Value);

                if (xele.Attribute("Broker") != null)
                    _headerData.Month = xele.Attribute("Broker").Value;

                if (xele.Attribute("Remarks") != null)
                    _headerData.Remarks = xele.Attribute("Remarks").Value;
            }          
        }

        /// <summary>
        /// Only Remarks is reset; every other header field keeps its value.
        /// </summary>
        public void ClearingTextFields()
        {   
            _headerData.Remarks = string.Empty;       
        }

        /// <summary>
        /// True only when branch and pay location are both set and both have ids above 0; for
        /// example, a branch with id 0 returns false.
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
        /// Same check as ValidationForHeader, with the added rule that the month name must not be
        /// empty.
        /// </summary>
        public bool HeaderDataValidation()
        {
            if (_headerData.Branch != null && _headerData.PayLocation != null && !string.IsNullOrEmpty(_headerData.Month))
            {
                if (_headerData.Branch.Id > 0 && _headerData.PayLocation.Id > 0 && !string.IsNullOrEmpty(_headerData.Month))
                    return true; // only when all the fields are entered then push to "Ok" button
            }
            return false;
        }
        
        /// <summary>
        /// Checks every row except the last. Each checked row needs an employee and a pay component
        /// with ids above 0 and a positive earning or deduction, and the first failing row returns
        /// false at once. With three rows, rows one and two are checked and row three is skipped;
        /// with a single row nothing is checked, isValid stays false and the result is false, as it
        /// is for an empty grid.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool isValid = false;
            int Cnt = 0;
            if (_bodyDataSource.Count > 0)  // only if rows are available in "item body detail" then push to "Ok" button
            {
                foreach (AdhocEarDedBodyData _bodt in _bodyDataSource)
                {
                    Cnt++;
                    if (Cnt < _bodyDataSource.Count)
                    {
                        if ((_bodt.Employee.Id > 0) && (_bodt.PayComponent.Id > 0) && ((_bodt.Earnings > 0) || (_bodt.Deductions > 0)))
                        {
                            isValid = true;
                        }
                        else { return false; }
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Maps an English month name to 1 through 12 by exact, case-sensitive match. Any other
        /// value returns 1, including null, an empty string or "march", so an unset month is sent
        /// as January in employee lookups.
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

        public void GetEmployeeInfoData()
        {          
            XElement empXele = GetEmployeeInfoXeleOnDeptAndDesignationId();           
        }

        public void GetEmployeesInfoByPayLocation()
        {
            XElement empXele = GetEmployeeInfoXeleOnLocationId();
        }
        
        /// <summary>
        /// Runs only when department, designation and pay location are all set with ids above 0.
        /// The grid is cleared before the query, so its rows are gone even when the reply is empty.
        /// The request carries the month id from GetMonthId and the year of the header date. When
        /// the preconditions fail or the reply is empty, an empty Data element is returned.
        /// </summary>
        public XElement GetEmployeeInfoXeleOnDeptAndDesignationId()
        {
            if (_headerData.Department != null && _headerData.Designation != null 
                && _headerData.Department.Id > 0 && _headerData.Designation.Id > 0 && _headerData.PayLocation != null && _headerData.PayLocation.Id > 0)
            {
                _bodyDataSource.Clear();
                XElement xele_Employeeinfo = new XElement("EmployeeInfo",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AttendanceProcessWithFixedTimings)),
                    new XAttribute("DepartmentId", _headerData.Department.Id),
                    new XAttribute("DesignationId", _headerData.Designation.Id),
                    new XAttribute("PayLocationId", _headerData.PayLocation.Id),
                    new XAttribute("MonthId", GetMonthId(_headerData.Month)),
                    new XAttribute("Year", _headerData.Date.Year),
                    new XAttribute("AttendanceMenuItemId", Convert.ToInt32(MenuItemId.AdhocEarningAndDeductions))
                    );

                // Sends the request to the uspEmployeeInfo procedure with the
                // DataRetrieveForMstTypeId transaction type; XElement.Parse throws if the reply is
                // not well-formed XML.
                string response = new DataConnHelper().GetResultFromDataBase(SPName.uspEmployeeInfo.ToString(), xele_Employeeinfo, TransType.DataRetrieveForMstTypeId.ToString());
                if (!string.IsNullOrEmpty(response))
                {                    
                    XElement xele_Res = XElement.Parse(response);
                    if (xele_Res != null)
                    {
                       return xele_Res;
                    }
                }
            }
            return new XElement("Data");

        }

        /// <summary>
        /// Works like the department and designation lookup but filters only by pay location and
        /// sends the ForAllEmployees transaction type; here too the grid is cleared as soon as a
        /// pay location is set.
        /// </summary>
        public XElement GetEmployeeInfoXeleOnLocationId()
        {
            if (_headerData.PayLocation != null && _headerData.PayLocation.Id > 0)
            {
                _bodyDataSource.Clear();
                XElement xele_Employeeinfo = new XElement("EmployeeInfo",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AttendanceProcessWithFixedTimings)),                    
                    new XAttribute("PayLocationId", _headerData.PayLocation.Id),
                    new XAttribute("MonthId", GetMonthId(_headerData.Month)),
                    new XAttribute("Year", _headerData.Date.Year),
                    new XAttribute("AttendanceMenuItemId", Convert.ToInt32(MenuItemId.AdhocEarningAndDeductions))
                    );

                string response = new DataConnHelper().GetResultFromDataBase(SPName.uspEmployeeInfo.ToString(), xele_Employeeinfo, TransType.ForAllEmployees.ToString());
                if (!string.IsNullOrEmpty(response))
                {                    
                    XElement xele_Res = XElement.Parse(response);
                    if (xele_Res != null)
                    {
                       return xele_Res;
                    }
                }
            }
            return new XElement("Data");
        }    
        
        /// <summary>
        /// Recomputes the footer totals by summing every grid row, blank rows included. For
        /// example, one row earning 100 and another earning 50 with a deduction of 20 give 150
        /// earnings and 20 deductions.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Earnings = _bodyDataSource.Sum(x => x.Earnings);
            _footerData.Deductions = _bodyDataSource.Sum(x => x.Deductions);
        }
    }
}
