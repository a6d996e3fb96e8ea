/*
 * Builds the XML payload for saving employee master records, either the one employee being edited
 * or a batch of imported employees, and holds the lookup lists and row collections a form binds
 * to. SaveMasterAndPropertiesXElementData is the entry point: it checks ImportChecked on the
 * shared _employeeMstData and assembles a Mst element from one builder per section (master,
 * personal info, address, education, shifts, pay locations, registration). The single-employee
 * builders read _employeeMstData and its sub-objects. The import builders walk
 * _employeeMstDataSource or the grid collections and link grid rows to employees by name. Row
 * collections start with one blank row at the end, and most builders stop one short of the
 * collection count, which leaves that trailing row out. In import mode the master builder must run
 * first, because it writes the sequential ids that the other import builders and GetMstId read
 * back.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class EmployeeMstViewModel
    {
        /// <summary>
        /// The employee being edited. The non-import builders read only this object. The import
        /// builders still take TypeId, the starting Id and the education, shift and pay location
        /// grids from it.
        /// </summary>
        public EmployeeMstData _employeeMstData;
        /// <summary>
        /// Employees for import mode, one element per row, starting with one blank row. The import
        /// builders skip the last element, so with Count 4 only the first three rows are written.
        /// </summary>
        public ObservableCollection<EmployeeMstData> _employeeMstDataSource;
        /// <summary>
        /// Supplies the master-data lookup lists. It is created in the constructor before
        /// AssignList runs, because AssignList calls it.
        /// </summary>
        ListHelper lh;
        public List<MstType> GroupList { get; set; }
        /// <summary>
        /// This initializer is replaced by AssignList with three fixed strings.
        /// </summary>
        public List<string> BasisList = new List<string>();
        public List<string> MartialStatusList;
        public List<CommonMstData> GenderList, ShiftsList;
        /// <summary>
        /// AssignList leaves this empty, so GetBasisBasedOnId returns a fresh MstType until
        /// something fills it.
        /// </summary>
        public List<MstType> EmployeeTypeList;
        public List<CommonMstData> PayLocationList;

        public List<CommonMstData> PayComponentTypeList = new List<CommonMstData>();

        /// <summary>
        /// Seeds each row collection with one blank row, the same shape ClearingValues restores,
        /// and then loads the lookup lists.
        /// </summary>
        public EmployeeMstViewModel()
        {
            _employeeMstData = new EmployeeMstData();
            _employeeMstDataSource = new ObservableCollection<EmployeeMstData>();
            _employeeMstDataSource.Add(new EmployeeMstData());

            // The shifts grid uses EmployeeEducationalInfoData rows; those rows carry the Shifts
            // and EffectiveFrom values the shift builders read.
            _employeeMstData.EmpEducationalInfoDataSource.Add(new EmployeeEducationalInfoData());
            _employeeMstData.EmpShiftsInfoDataSource.Add(new EmployeeEducationalInfoData());
            _employeeMstData.EmpPayLocationDataSource.Add(new EmployeePayLocationData());

            // lh must be assigned before AssignList, which calls it for the shift, gender and pay
            // location lists.
            lh = new ListHelper();
            AssignList();
        }
        /// <summary>
        /// Shift, gender and pay location lists come from ListHelper by master type id. Basis and
        /// marital status are fixed strings, and the group and employee type lists start empty.
        /// </summary>
        private void AssignList()
        {
            GroupList = new List<MstType>();
            EmployeeTypeList = new List<MstType>();
            ShiftsList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.AttendanceShift);
            BasisList = GetBasisList();
            GenderList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Gender);
            PayLocationList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.PayLocation);
            MartialStatusList = GetMartialStatusList();
        }
        /// <summary>
        /// The three fixed basis options, in display order.
        /// </summary>
        private List<string> GetBasisList()
        {
            List<string> list = new List<string>();
            list.Add("AbsoluteAmount");
            list.Add("ComputedAmount");
            list.Add("ConditionalAmount");
            return list;
        }
        /// <summary>
        /// The two fixed marital status options, in display order.
        /// </summary>
        private List<string> GetMartialStatusList()
        {
            List<string> list = new List<string>();
            list.Add("Married");
            list.Add("UnMarried");
            return list;
        }
        /// <summary>
        /// Resets the edited employee for a new entry. Text fields become string.Empty rather than
        /// null, which keeps the later XAttribute and Trim calls working on them. Both dates reset
        /// to the current time. _employeeMstDataSource is not touched.
        /// </summary>
        public void ClearingValues()
        {
            _employeeMstData.BaseData.Name = string.Empty;
            _employeeMstData.BaseData.Code = string.Empty;
            _employeeMstData.BaseData.Description = string.Empty;
            _employeeMstData.EmpPersonalInfoData.FirstName = string.Empty;
            _employeeMstData.EmpPersonalInfoData.LastName = string.Empty;
            _employeeMstData.EmpPersonalInfoData.MobileNo = string.Empty;
            _employeeMstData.EmpPersonalInfoData.FatherName = string.Empty;
            _employeeMstData.EmpPersonalInfoData.MartialStatus = string.Empty;
            _employeeMstData.EmpPersonalInfoData.BloodGroup = string.Empty;
            _employeeMstData.EmpPersonalInfoData.DOB = DateTime.Now;
            _employeeMstData.EmpPersonalInfoData.MarriageDate = DateTime.Now;
            _employeeMstData.EmpPersonalInfoData.Spouse = string.Empty;
            // Gender becomes null, so a gender must be chosen again before
            // SavePersonalInfoXElementData runs, because that method reads Gender.Id directly.
            _employeeMstData.EmpPersonalInfoData.Gender = null;
            _employeeMstData.EmpPersonalInfoData.Nationality = string.Empty;
            _employeeMstData.EmpPersonalInfoData.ResidentialStatus = string.Empty;
            _employeeMstData.EmpPersonalInfoData.PlaceOfBirth = string.Empty;

            _employeeMstData.EmpPermanentAddressData.Address1 = string.Empty;
            _employeeMstData.EmpPermanentAddressData.Address2 = string.Empty;
            _employeeMstData.EmpPermanentAddressData.City = string.Empty;
            _employeeMstData.EmpPermanentAddressData.State = string.Empty;
            _employeeMstData.EmpPermanentAddressData.Country = string.Empty;
            _employeeMstData.EmpPermanentAddressData.PostCode = string.Empty;
            _employeeMstData.EmpPermanentAddressData.Phone = string.Empty;
            _employeeMstData.EmpPermanentAddressData.Email = string.Empty;

            _employeeMstData.EmpRegistrationInfoData.PAN = string.Empty;
            _employeeMstData.EmpRegistrationInfoData.TIN = string.Empty;
            _employeeMstData.EmpRegistrationInfoData.GST = string.Empty;
            _employeeMstData.EmpRegistrationInfoData.CST = string.Empty;
            _employeeMstData.EmpRegistrationInfoData.LicenceNo = string.Empty;
            _employeeMstData.EmpRegistrationInfoData.CEDivision = string.Empty;
            _employeeMstData.EmpRegistrationInfoData.CENo = string.Empty;

            // Each grid is emptied and given back its single blank row, matching the constructor.
            // The education builder leaves out the last row, and the shift and pay location
            // builders count against the full length.
            _employeeMstData.EmpEducationalInfoDataSource.Clear();
            _employeeMstData.EmpEducationalInfoDataSource.Add(new EmployeeEducationalInfoData());

            _employeeMstData.EmpShiftsInfoDataSource.Clear();
            _employeeMstData.EmpShiftsInfoDataSource.Add(new EmployeeEducationalInfoData());

            _employeeMstData.EmpPayLocationDataSource.Clear();
            _employeeMstData.EmpPayLocationDataSource.Add(new EmployeePayLocationData());
        }
        
        /// <summary>
        /// Returns a Mst element whose children appear in the order master, personal info,
        /// permanent address, education, shifts, pay locations, registration, whatever order the
        /// builders ran in.
        /// </summary>
        public XElement SaveMasterAndPropertiesXElementData()
        {
            // Non-import: every section describes only _employeeMstData.
            if (!_employeeMstData.ImportChecked)
            {
                XElement masterAndPropertyXElement = new XElement("Mst");
                XElement masterXElement = SaveMasterXElementData();
                XElement permanantAddressXElement = SavePermanantAddressXElementData();
                XElement personalInfoXElement = SavePersonalInfoXElementData();
                XElement educationalXElement = SaveEducationalXElement();
                XElement shiftsXElement = SaveShiftsXElement();
                XElement payLocationsXElement = SavePayLocationsXElement();
                XElement registrationInfoXElement = SaveRegistrationInfoDataXElement();

                masterAndPropertyXElement.Add(masterXElement, personalInfoXElement, permanantAddressXElement, educationalXElement, shiftsXElement, payLocationsXElement, registrationInfoXElement);
                return masterAndPropertyXElement;
            }
            else
            {
                XElement masterAndPropertyXElement = new XElement("Mst");
                // Import: the master builder must run before the others, because it writes each
                // row's BaseData.Id, which the personal, address and registration builders and
                // GetMstId read. Adding the returned list makes each MstData element a direct
                // child of Mst.
                List<XElement> masterXElement = SaveMasterXElementDataForImport();
                XElement permanantAddressXElement = SavePermanantAddressXElementDataForImport();
                XElement personalInfoXElement = SavePersonalInfoXElementDataForImport();
                XElement educationalXElement = SaveEducationalXElementForImport();
                XElement shiftsXElement = SaveShiftsXElementForImport();
                XElement payLocationsXElement = SavePayLocationsXElementForImport();
                XElement registrationInfoXElement = SaveRegistrationInfoXElementDataForImport();

                masterAndPropertyXElement.Add(masterXElement, personalInfoXElement, permanantAddressXElement, educationalXElement, shiftsXElement, payLocationsXElement, registrationInfoXElement);
                return masterAndPropertyXElement;
            }
        }

        /// <summary>
        /// Builds one MstData element per imported row except the last, numbering rows from the
        /// edited employee's Id upward. The numbers are written back into each row's BaseData.Id.
        /// For example, a starting Id of 100 with four rows gives MstId 100, 101 and 102; the
        /// fourth row is skipped and keeps its old Id.
        /// </summary>
        public List<XElement> SaveMasterXElementDataForImport() 
        {
            List<XElement> list = new List<XElement>();
            // The date and time strings are computed once, before the loop, so every row shares
            // the same stamp.
            string createdDate = DateTime.Now.ToString("yyyy-MM-dd");
            string createdTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            // A TypeId below the Employee category maps to the Employee role; otherwise the TypeId
            // itself becomes the RoleId. The result is stored on _employeeMstData and written for
            // every row.
            if (_employeeMstData.BaseData.TypeId < (int)LandevelEnums.MstCategoryId.Employee)
            {
                _employeeMstData.BaseData.RoleId = Convert.ToInt32(LandevelEnums.MstRoleId.Employee);
            }
            else
            {
                _employeeMstData.BaseData.RoleId = _employeeMstData.BaseData.TypeId;
            }
            // mstId starts at the edited employee's Id and goes up by one after each written row.
            long mstId =_employeeMstData.BaseData.Id; 
            int i=0;
            foreach (EmployeeMstData item in _employeeMstDataSource)
            {
                // i counts rows from 1, so i < Count is false only for the last row.
                i++;
                if (i < _employeeMstDataSource.Count)
                {
                    item.BaseData.Id = mstId;
                    mstId++;
                    // TypeId and RoleId come from the edited employee and ParentId from each row's
                    // group; Inactive and GroupId are fixed at 0. Name, Code and Description are
                    // trimmed, so each must be non-null.
                    XElement masterXElement = new XElement("MstData",
                        new XAttribute("MstId", item.BaseData.Id),
                        new XAttribute("Name", item.Name.Trim()),
                        new XAttribute("TypeId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("ParentId", item.GroupData.Id),
                        new XAttribute("Code", item.Code.Trim()),
                        new XAttribute("Description", item.Description.Trim()),
                        new XAttribute("Inactive", 0),
                        new XAttribute("GroupId", 0),
                        new XAttribute("RoleId", _employeeMstData.BaseData.RoleId),
                        new XAttribute("UserId", LoginUserSession._userId),
                        new XAttribute("CreatedDate", createdDate),
                        new XAttribute("CreatedTime", createdTime));
                    list.Add(masterXElement);
                }
            }
            return list;
        }

        /// <summary>
        /// Writes one PersonalInfoData per imported row except the last, keyed by the MstId the
        /// master builder assigned. Gender and EmployeeType must be set on every written row, since
        /// their Id is read directly. Fields the import rows lack are written as empty strings or
        /// 0m. PFNumber carries MobileNo and Spouse carries Email, as in the single-employee
        /// builder.
        /// </summary>
        public XElement SavePersonalInfoXElementDataForImport()
        {
            XElement personalInfoXElement = new XElement("PersonalInfo");
            int i = 0;
            foreach (EmployeeMstData item in _employeeMstDataSource)
            {
                i++;
                if (i < _employeeMstDataSource.Count)
                {
                    XElement xElelement = new XElement("PersonalInfoData",
                        new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("MstId", item.BaseData.Id),
                        new XAttribute("FirstName", item.FirstName),
                        new XAttribute("LastName", item.LastName),
                        new XAttribute("GenderId", item.Gender.Id),
                        new XAttribute("MartialStatus", item.MartialStatus),
                        new XAttribute("Nationality", string.Empty),
                        new XAttribute("AccountNo",string.Empty),
                        new XAttribute("BloodGroup",item.BloodGroup),
                        new XAttribute("DOB", item.DOBAsString),
                        new XAttribute("DrivingLicenseNo",string.Empty),
                        new XAttribute("ESINumber",string.Empty),
                        new XAttribute("PFNumber", item.MobileNo),
                        new XAttribute("Spouse", item.Email),
                        new XAttribute("PAN",string.Empty),
                        new XAttribute("Height",0m),
                        new XAttribute("Weight",0m),
                        new XAttribute("FatherName", item.FatherName),
                        new XAttribute("PaymentAccountId", item.EmployeeType.Id));
                    personalInfoXElement.Add(xElelement);
                }
            }
            return personalInfoXElement;
        }
        /// <summary>
        /// Writes one PermanentAddressData per imported row except the last, with the same MstId as
        /// its MstData. PostCode goes into the PIN attribute, and Phone must be non-null for
        /// ToString.
        /// </summary>
        public XElement SavePermanantAddressXElementDataForImport()
        {
            XElement permanentAddressXElement = new XElement("PermanentAddress");
            int i = 0;
            foreach (EmployeeMstData item in _employeeMstDataSource)
            {
                i++;
                if (i < _employeeMstDataSource.Count)
                {
                    XElement xElement = new XElement("PermanentAddressData",
                        new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("MstId", item.BaseData.Id),
                        new XAttribute("Address1", item.Address1),
                        new XAttribute("Address2", item.Address2),
                        new XAttribute("City", item.City),
                        new XAttribute("State", item.State),
                        new XAttribute("Country", item.Country),
                        new XAttribute("PIN", item.PostCode),
                        new XAttribute("Phone", item.Phone.ToString()));
                    permanentAddressXElement.Add(xElement);
                }
            }
            return permanentAddressXElement;
        }

        /// <summary>
        /// Writes education rows for import, linking each row to an employee through GetMstId on
        /// the row's Name. Rows with an empty name or no matching employee are dropped before the
        /// counter moves, so i counts only matched rows and becomes the RNo. That counter is
        /// compared with the full row count. With 3 rows where only the first two match, both are
        /// written with RNo 1 and 2; with all 3 matching, the third is left out.
        /// </summary>
        public XElement SaveEducationalXElementForImport()
        {
            XElement educationalInfoXElement = new XElement("EducationalInfo");
            int i = 0;
            foreach (EmployeeEducationalInfoData item in _employeeMstData.EmpEducationalInfoDataSource)
            {
                if (!string.IsNullOrEmpty(item.Name))
                {
                    long newMstId = GetMstId(item.Name);
                    if (newMstId > 0)
                    {
                        i++;
                        if (i < _employeeMstData.EmpEducationalInfoDataSource.Count)
                        {
                            XElement xElement = new XElement("EducationalInfoData",
                                new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                                new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                                new XAttribute("MstId", newMstId),
                                new XAttribute("RNo", i),
                                new XAttribute("Qualification", item.Qualification),
                                new XAttribute("University", item.University),
                                new XAttribute("PassingYear", item.PassingYear),
                                new XAttribute("Specialisation", item.Specialisation),
                                new XAttribute("Percentage", item.Percentage));
                            educationalInfoXElement.Add(xElement);
                        }
                    }
                }
            }
            return educationalInfoXElement;
        }

        /// <summary>
        /// Shift rows for import need a matching employee name and a chosen shift with Id above 0.
        /// The shift Id goes into FinanceAccountId, EffectiveFrom into FinanceDate, the row counter
        /// into Age, and today's date into FinanceDueDate. The remaining attributes are fixed zeros
        /// or empty strings. The counter works as in the education import builder.
        /// </summary>
        public XElement SaveShiftsXElementForImport()
        {
            XElement shiftsInfoXElement = new XElement("ShiftsInfo");
            int i = 0;
            foreach (EmployeeEducationalInfoData item in _employeeMstData.EmpShiftsInfoDataSource)
            {
                if (!string.IsNullOrEmpty(item.Name))
                {
                    long newMstId = GetMstId(item.Name);
                    if (newMstId > 0)
                    {
                        if (item.Shifts != null && item.Shifts.Id > 0)
                        {
                            i++;
                            if (i < _employeeMstData.EmpShiftsInfoDataSource.Count)
                            {
                                XElement xElement = new XElement("ShiftsInfoData",
                                   new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                                   new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                                   new XAttribute("AgreementNo", 0),
                                   new XAttribute("MemberId", newMstId),
                                   new XAttribute("Age", i),
                                   new XAttribute("Father", string.Empty),
                                   new XAttribute("BusinessType", string.Empty),
                                   new XAttribute("TotalAmount", 0),
                                   new XAttribute("InterestRate", 0),
                                   new XAttribute("Interest", 0),
                                   new XAttribute("FinanceAccountId", item.Shifts.Id),
                                   new XAttribute("FinanceDate", item.EffectiveFromAsyyyyMMdd),
                                   new XAttribute("TotalInterest", 0),
                                   new XAttribute("FinanceDueDate", DateTime.Now.ToString("yyyy-MM-dd")));
                                shiftsInfoXElement.Add(xElement);
                            }
                        }
                    }
                }
            }
            return shiftsInfoXElement;
        }
        /// <summary>
        /// Pay location rows for import pass the same two filters as the shift builder: a matching
        /// employee name, then a pay location with Id above 0. The matched employee's MstId goes
        /// into BranchId, the pay location Id into ExecutiveId and EffectiveFrom into Date. Rows
        /// are counted against the full row count as in the other grid builders.
        /// </summary>
        public XElement SavePayLocationsXElementForImport()
        {
            XElement payLocationXElement = new XElement("PayLocation");
            int i = 0;
            foreach (EmployeePayLocationData item in _employeeMstData.EmpPayLocationDataSource)
            {
                if (!string.IsNullOrEmpty(item.Name))
                {
                    long newMstId = GetMstId(item.Name);
                    if (newMstId > 0)
                    {
                        if (item.PayLocation != null && item.PayLocation.Id > 0)
                        {
                            i++;
                            if (i < _employeeMstData.EmpPayLocationDataSource.Count)
                            {
                                XElement xElement = new XElement("PayLocationData",
                                new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                                new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                                new XAttribute("Date", item.EffectiveFrom.ToString("yyyy-MM-dd")),
                                new XAttribute("BranchId", newMstId),
                                new XAttribute("ExecutiveId", item.PayLocation.Id),
                                new XAttribute("InterestAccountId", 0),
                                new XAttribute("PaymentAccountId", 0),
                                new XAttribute("InstallmentDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Remarks", string.Empty),
                                new XAttribute("Multiple", 0),
                                new XAttribute("Penality", 0));
                                payLocationXElement.Add(xElement);
                            }
                        }
                    }
                }
            }
            return payLocationXElement;
        }
        /// <summary>
        /// Writes one RegistrationInfoData per imported row except the last. Unlike the
        /// single-employee builder the values are not trimmed. Aadhaar and DisableTCS are fixed.
        /// </summary>
        public XElement SaveRegistrationInfoXElementDataForImport()
        {
            XElement registrationInfoXElement = new XElement("RegistrationInfo");
            int i = 0;
            foreach (EmployeeMstData item in _employeeMstDataSource)
            {
                i++;
                if (i < _employeeMstDataSource.Count)
                {
                    XElement xElement = new XElement("RegistrationInfoData",
                        new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("MstId", item.BaseData.Id),
                        new XAttribute("PAN", item.PAN),
                        new XAttribute("TIN", item.TIN),
                        new XAttribute("GST", item.GST),
                        new XAttribute("CST", item.CST),
                        new XAttribute("LicenceNo", item.LicenceNo),
                        new XAttribute("CENo", item.CENo),
                        new XAttribute("CEDivision", item.CEDivision),
                        new XAttribute("Aadhaar", string.Empty),
                        new XAttribute("DisableTCS", 0));
                    registrationInfoXElement.Add(xElement);
                }
            }
            return registrationInfoXElement;
        }
        /// <summary>
        /// Finds the id of the first imported row whose Name matches, comparing both sides through
        /// ToLower so case is ignored. It returns 0 for an empty name or no match, and callers skip
        /// the row on 0. The result is whatever BaseData.Id the row holds, so it is the new number
        /// only after SaveMasterXElementDataForImport has run. With duplicate names the earlier row
        /// wins, and every row's Name must be non-null for ToLower.
        /// </summary>
        private long GetMstId(string name)
        {
            long mstId = 0;
            if (!string.IsNullOrEmpty(name))
            {
                List<EmployeeMstData> tempList = _employeeMstDataSource.Where(x => x.Name.ToLower().Equals(name.ToLower())).ToList();
                if (tempList != null && tempList.Count > 0)
                {
                    mstId = tempList[0].BaseData.Id;
                    return mstId;
                }
            }
            return mstId;
        }
        /// <summary>
        /// Builds the single MstData element for the edited employee and sets RoleId by the same
        /// rule as the import builder. Unlike the import version it writes ParentId, Inactive and
        /// GroupId from BaseData. Name, Code and Description are trimmed and must be non-null.
        /// </summary>
        public XElement SaveMasterXElementData()
        {
            string createdDate = DateTime.Now.ToString("yyyy-MM-dd");
            string createdTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            if (_employeeMstData.BaseData.TypeId < (int)LandevelEnums.MstCategoryId.Employee)
            {
                _employeeMstData.BaseData.RoleId = Convert.ToInt32(LandevelEnums.MstRoleId.Employee);
            }
            else 
            {
                _employeeMstData.BaseData.RoleId = _employeeMstData.BaseData.TypeId;
            }
            XElement masterXElement = new XElement("MstData",
                new XAttribute("MstId", _employeeMstData.BaseData.Id),
                new XAttribute("Name", _employeeMstData.BaseData.Name.Trim()),
                new XAttribute("TypeId", _employeeMstData.BaseData.TypeId),
                new XAttribute("ParentId", _employeeMstData.BaseData.ParentId),
                new XAttribute("Code", _employeeMstData.BaseData.Code.Trim()),
                new XAttribute("Description", _employeeMstData.BaseData.Description.Trim()),
                new XAttribute("Inactive", _employeeMstData.BaseData.Inactive),
                new XAttribute("GroupId", _employeeMstData.BaseData.GroupId),
                new XAttribute("RoleId", _employeeMstData.BaseData.RoleId),
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("CreatedDate", createdDate),
                new XAttribute("CreatedTime", createdTime));
            return masterXElement;
        }
        /// <summary>
        /// Wraps one PersonalInfoData in PersonalInfo. Gender and EmployeeType must be non-null
        /// here, which matters because ClearingValues sets Gender to null. PFNumber takes MobileNo,
        /// and Spouse takes the permanent address Email.
        /// </summary>
        public XElement SavePersonalInfoXElementData()
        {
            XElement personalInfoXElement = new XElement("PersonalInfo",new XElement("PersonalInfoData",
                new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                new XAttribute("MstId", _employeeMstData.BaseData.Id),
                new XAttribute("FirstName", _employeeMstData.EmpPersonalInfoData.FirstName),
                new XAttribute("LastName", _employeeMstData.EmpPersonalInfoData.LastName),
                new XAttribute("GenderId", _employeeMstData.EmpPersonalInfoData.Gender.Id),
                new XAttribute("MartialStatus", _employeeMstData.EmpPersonalInfoData.MartialStatus),
                new XAttribute("Nationality", _employeeMstData.EmpPersonalInfoData.Nationality),
                new XAttribute("AccountNo", _employeeMstData.EmpPersonalInfoData.AccountNo),
                new XAttribute("BloodGroup", _employeeMstData.EmpPersonalInfoData.BloodGroup),
                new XAttribute("DOB", _employeeMstData.EmpPersonalInfoData.DOBAsString),
                new XAttribute("DrivingLicenseNo", _employeeMstData.EmpPersonalInfoData.DrivingLicenseNo),
                new XAttribute("ESINumber", _employeeMstData.EmpPersonalInfoData.ESINumber),
                new XAttribute("PFNumber", _employeeMstData.EmpPersonalInfoData.MobileNo),
                new XAttribute("Spouse", _employeeMstData.EmpPermanentAddressData.Email),
                new XAttribute("PAN", _employeeMstData.EmpPersonalInfoData.PAN),
                new XAttribute("Height", _employeeMstData.EmpPersonalInfoData.Height),
                new XAttribute("Weight", _employeeMstData.EmpPersonalInfoData.Weight),
                new XAttribute("FatherName", _employeeMstData.EmpPersonalInfoData.FatherName),
                new XAttribute("PaymentAccountId", _employeeMstData.EmployeeType.Id)));
            return personalInfoXElement;
        }
        /// <summary>
        /// Wraps one PermanentAddressData in PermanentAddress. PostCode is written as PIN, and
        /// Phone goes through ToString, so Phone must be non-null.
        /// </summary>
        public XElement SavePermanantAddressXElementData()
        {
            XElement permanentAddressXElement = new XElement("PermanentAddress",new XElement("PermanentAddressData",
                new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                new XAttribute("MstId", _employeeMstData.BaseData.Id),
                new XAttribute("Address1", _employeeMstData.EmpPermanentAddressData.Address1),
                new XAttribute("Address2", _employeeMstData.EmpPermanentAddressData.Address2),
                new XAttribute("City", _employeeMstData.EmpPermanentAddressData.City),
                new XAttribute("State", _employeeMstData.EmpPermanentAddressData.State),
                new XAttribute("Country", _employeeMstData.EmpPermanentAddressData.Country),
                new XAttribute("PIN", _employeeMstData.EmpPermanentAddressData.PostCode),
                new XAttribute("Phone", _employeeMstData.EmpPermanentAddressData.Phone.ToString())));
            return permanentAddressXElement;
        }

        /// <summary>
        /// i counts every row, so every education row except the last is written, and RNo is the
        /// row's 1-based position. With only the constructor's single blank row, the element has no
        /// children.
        /// </summary>
        public XElement SaveEducationalXElement()
        {
            XElement educationalXElement = new XElement("EducationalInfo");
            int i = 0;
            foreach (EmployeeEducationalInfoData item in _employeeMstData.EmpEducationalInfoDataSource)
            {
                i++;
                if (i < _employeeMstData.EmpEducationalInfoDataSource.Count)
                {
                    XElement xElement = new XElement("EducationalInfoData",
                        new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("MstId", _employeeMstData.BaseData.Id),
                        new XAttribute("RNo", i),
                        new XAttribute("Qualification", item.Qualification),
                        new XAttribute("University", item.University),
                        new XAttribute("PassingYear", item.PassingYear),
                        new XAttribute("Specialisation", item.Specialisation),
                        new XAttribute("Percentage", item.Percentage));
                    educationalXElement.Add(xElement);
                }
            }
            return educationalXElement;
        }
        /// <summary>
        /// Only rows with a shift Id above 0 move the counter, and the counter is then compared
        /// with the total row count. With 3 rows where rows 1 and 2 have shifts and the third is
        /// blank, both are written with Age 1 and 2. If all 3 have shifts, the third is left out.
        /// </summary>
        public XElement SaveShiftsXElement()
        {
            XElement shiftsInfoXElement = new XElement("ShiftsInfo");
            int i = 0;
            foreach (EmployeeEducationalInfoData item in _employeeMstData.EmpShiftsInfoDataSource)
            {
                if (item.Shifts != null && item.Shifts.Id > 0) 
                {
                    i++;
                    if (i < _employeeMstData.EmpShiftsInfoDataSource.Count)
                    {
                        XElement xElement = new XElement("ShiftsInfoData",
                           new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                           new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                           new XAttribute("AgreementNo", 0),
                           new XAttribute("MemberId", _employeeMstData.BaseData.Id),
                           new XAttribute("Age", i),
                           new XAttribute("Father", string.Empty),
                           new XAttribute("BusinessType", string.Empty),
                           new XAttribute("TotalAmount", 0),
                           new XAttribute("InterestRate", 0),
                           new XAttribute("Interest", 0),
                           new XAttribute("FinanceAccountId", item.Shifts.Id),
                           new XAttribute("FinanceDate", item.EffectiveFromAsyyyyMMdd),
                           new XAttribute("TotalInterest", 0),
                           new XAttribute("FinanceDueDate", DateTime.Now.ToString("yyyy-MM-dd")));
                        shiftsInfoXElement.Add(xElement);
                    }
                }
            }
            return shiftsInfoXElement;
        }
        /// <summary>
        /// Counting works as in SaveShiftsXElement: only rows with a pay location Id above 0 are
        /// counted, and the count is checked against the full row count. BranchId carries the
        /// employee MstId and ExecutiveId the pay location Id.
        /// </summary>
        public XElement SavePayLocationsXElement()
        {
            XElement payLocationXElement = new XElement("PayLocation");
            int i = 0;
            foreach (EmployeePayLocationData item in _employeeMstData.EmpPayLocationDataSource)
            {
                if (item.PayLocation != null && item.PayLocation.Id > 0)
                {
                    i++;
                    if (i < _employeeMstData.EmpPayLocationDataSource.Count)
                    {
                        XElement xElement = new XElement("PayLocationData",
                                new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                                new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                                new XAttribute("Date", item.EffectiveFrom.ToString("yyyy-MM-dd")),
                                new XAttribute("BranchId", _employeeMstData.BaseData.Id),
                                new XAttribute("ExecutiveId", item.PayLocation.Id),
                                new XAttribute("InterestAccountId", 0),
                                new XAttribute("PaymentAccountId", 0),
                                new XAttribute("InstallmentDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Remarks", string.Empty),
                                new XAttribute("Multiple", 0),
                                new XAttribute("Penality", 0));
                        payLocationXElement.Add(xElement);
                    }
                }
            }
            return payLocationXElement;
        }
        /// <summary>
        /// Wraps one RegistrationInfoData in RegistrationInfo. Every registration field is trimmed,
        /// so none may be null; ClearingValues keeps this true by resetting them to string.Empty.
        /// </summary>
        public XElement SaveRegistrationInfoDataXElement()
        {
            XElement registrationInfoXElement = new XElement("RegistrationInfo",new XElement("RegistrationInfoData",
                new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                new XAttribute("MstId", _employeeMstData.BaseData.Id),
                new XAttribute("PAN", _employeeMstData.EmpRegistrationInfoData.PAN.Trim()),
                new XAttribute("TIN", _employeeMstData.EmpRegistrationInfoData.TIN.Trim()),
                new XAttribute("GST", _employeeMstData.EmpRegistrationInfoData.GST.Trim()),
                new XAttribute("CST", _employeeMstData.EmpRegistrationInfoData.CST.Trim()),
                new XAttribute("LicenceNo", _employeeMstData.EmpRegistrationInfoData.LicenceNo.Trim()),
                new XAttribute("CENo", _employeeMstData.EmpRegistrationInfoData.CENo.Trim()),
                new XAttribute("CEDivision", _employeeMstData.EmpRegistrationInfoData.CEDivision.Trim()),
                new XAttribute("Aadhaar", string.Empty),
                new XAttribute("DisableTCS", 0)));
            return registrationInfoXElement;
        }

        /// <summary>
        /// Searches EmployeeTypeList in order and returns the first item with a matching Id. It
        /// returns a new MstType when nothing matches or the list is empty.
        /// </summary>
        public MstType GetBasisBasedOnId(int mstId)
        {
            foreach (MstType item in EmployeeTypeList)
            {
                if (item.Id == mstId)
                {
                    return item;
                }
            }
            return new MstType();
        }
    }
}
