/*
 * Holds the editable rows for an employee import screen and turns them into one XML document for
 * saving. The constructor seeds two observable collections with one blank row each and fills the
 * lookup lists the screen binds to, and ClearingValues returns both collections to that
 * one-blank-row state. SaveMasterAndPropertiesXElementData calls one builder per section and nests
 * their results under a Mst root. Each employee builder walks _employeeMstDataSource and leaves
 * out its last row. The pay position builder walks _positionDataSource and also filters on
 * category type.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia.PayRollModel
{
   public class ImportEmployeesViewModel
    {
        /// <summary>
        /// Loads the master lookup lists in GetComboBoxesList; SaveMasterXElementData creates its
        /// own ListHelper for converting records instead of using this one.
        /// </summary>
        private ListHelper lh;
        public int _menuItemId;
        /// <summary>
        /// Employees master type id, written as TypeId of every master record and as the MenuItemId
        /// attribute of every section row.
        /// </summary>
        public int _masterTypeId;

        /// <summary>
        /// The first row the constructor adds; its BaseData.Id seeds the record Ids in
        /// SaveMasterXElementData and is written as BranchId by SavePayPositionXElement.
        /// ClearingValues does not reassign this reference, so after a reset it is no longer a
        /// member of _employeeMstDataSource.
        /// </summary>
        public EmployeePayrollImportData _employeeMstData;
        public EmployeePositionData _positionData;

        /// <summary>
        /// Employee grid rows; the builders below export every row except the last one.
        /// </summary>
        public ObservableCollection<EmployeePayrollImportData> _employeeMstDataSource;
        public ObservableCollection<EmployeePositionData> _positionDataSource;
        /// <summary>
        /// Lookup lists for the screen's combo boxes, all assigned by GetComboBoxesList during
        /// construction.
        /// </summary>
        public List<string> MartialStatusList;
        public List<CommonMstData> GenderList;
        public List<MstType> EmployeeTypeList;
        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> DepartmentList;
        public List<CommonMstData> DesignationList;
        public List<MstType> CategoryTypeList;
        public List<CommonMstData> CategoryList;
        /// <summary>
        /// Each collection starts with exactly one row, so until more rows are added the builders,
        /// which drop the last row, produce empty sections.
        /// </summary>
        public ImportEmployeesViewModel()
        {
            lh = new ListHelper();
            _menuItemId = Convert.ToInt32(MenuItemId.EmployeesChecklist);
            _masterTypeId = Convert.ToInt32(MstTypeId.Employees);
            _employeeMstData = new EmployeePayrollImportData();
            _employeeMstDataSource = new ObservableCollection<EmployeePayrollImportData>();
            _employeeMstDataSource.Add(_employeeMstData);

            _positionData = new EmployeePositionData();
            _positionDataSource = new ObservableCollection<EmployeePositionData>();
            _positionDataSource.Add(_positionData);
           
            GetComboBoxesList();
        }

        /// <summary>
        /// GroupList and EmployeeTypeList stay empty here; the department, designation, pay
        /// location and gender lists come from ListHelper by master type id.
        /// </summary>
        private void GetComboBoxesList()
        {
            GroupList = new List<MstType>();
            EmployeeTypeList = new List<MstType>();
            CategoryTypeList = new List<MstType>();
            CategoryList = new List<CommonMstData>();
            DepartmentList = lh.GetCommonMstDataList(MstTypeId.Departments);
            DesignationList = lh.GetCommonMstDataList(MstTypeId.Designation);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.PayLocation);
            GenderList = lh.GetCommonMstDataList(MstTypeId.GenderTypes);
            // A single Pay Locations entry, matching CategoryList, which holds the PayLocation
            // masters.
            CategoryTypeList = GetCategoryTypeList();


            MartialStatusList = GetMartialStatusList();
        }

        /// <summary>
        /// Fixed two values; the chosen string is written as the MartialStatus attribute in
        /// SavePersonalInfoXElementData.
        /// </summary>
        private List<string> GetMartialStatusList()
        {
            List<string> mlist = new List<string>();
            mlist.Add("Married");
            mlist.Add("UnMarried");
            return mlist;
        }
        
       
        /// <summary>
        /// Builds a one-item list whose Id is the PayLocation master type id.
        /// SavePayPositionXElement writes a position row only when its CategoryType Id is above
        /// zero.
        /// </summary>
        public List<MstType> GetCategoryTypeList()
        {
            List<MstType> typeList = new List<MstType>();
            MstType data = new MstType();
            data.Id = Convert.ToInt64(MstTypeId.PayLocation);
            data.Name = "Pay Locations";
            typeList.Add(data);
            return typeList;
        }
        /// <summary>
        /// Resets to one new blank row per collection rather than to empty ones, so the builders
        /// again export nothing; the lookup lists keep their contents.
        /// </summary>
        public void ClearingValues()
        {
            _employeeMstDataSource.Clear();
            _positionDataSource.Clear();
            
            _employeeMstDataSource.Add(new EmployeePayrollImportData());
            _positionDataSource.Add(new EmployeePositionData());

           

        }

        /// <summary>
        /// Section order under Mst is MstData, PersonalInfo, LabourContractInfo, Employee,
        /// BankInfo, HealthCardInfo, RegistrationInfo, LabourCardInfo. Every builder runs before
        /// anything is added, so an exception in any of them yields no document.
        /// </summary>
        public XElement SaveMasterAndPropertiesXElementData()
        {
            XElement masterXElement = new XElement("Mst");

            XElement m = SaveMasterXElementData();
            XElement m1 = SavePersonalInfoXElementData();
            XElement m2 = JoiningDetailsXElementData();
            XElement m3 = SavePayPositionXElement();
            XElement m4 = BankAccountXElementData();
            XElement m5 = ESIAccountXElementData();
            XElement m6 = PFAccountDataXElement();
            XElement m7 = LWFAccountXElementData();
            masterXElement.Add(m, m1,  m2, m3, m4, m5, m6, m7);
            return masterXElement;
        }



        /// <summary>
        /// Emits one master record per row except the last, with Ids assigned in sequence from
        /// _employeeMstData.BaseData.Id. For example, with base 100 and three rows, the first two
        /// rows get 100 and 101 and the third is skipped. ParentId is taken from the row's Group
        /// Id.
        /// </summary>
        public XElement SaveMasterXElementData()
        {
            XElement masterXElement = new XElement("MstData");
            int i = 0;
            long id = _employeeMstData.BaseData.Id;
            foreach (var data in _employeeMstDataSource)
            {
                i++;
                // i is 1-based, so i < Count is false only for the final row.
                if (i < _employeeMstDataSource.Count)
                {
                    CommonMstData cData = new CommonMstData();
                    cData.Id = id++;
                    cData.Name = data.BaseData.Name;
                    cData.TypeId = _masterTypeId;
                    cData.ParentId = data.Group.Id;
                    cData.Code = data.Code;
                    cData.Description = data.Description;
                   
                    // ListHelper turns the record into its XML form, which is appended under
                    // MstData.
                    XElement list = new ListHelper().GetMasterDataXElement(cData);
                    masterXElement.Add(list);
                }

            }

            return masterXElement;
        }

        /// <summary>
        /// One PersonalInfoData element per exported row. PAN is written empty and Height and
        /// Weight as zero whatever the row holds. XAttribute rejects a null value, so each mapped
        /// field must be set.
        /// </summary>
        public XElement SavePersonalInfoXElementData()
        {
            XElement propXElement = new XElement("PersonalInfo");
            int i = 0;

            foreach (var data in _employeeMstDataSource)
            {
                i++;
                if (i < _employeeMstDataSource.Count)
                {
                    XElement info = new XElement("PersonalInfoData",
                 new XAttribute("MenuItemId", _masterTypeId),
                                  new XAttribute("TransId", _masterTypeId),
                                  new XAttribute("EmployeeName", data.BaseData.Name),
                                  new XAttribute("FirstName", data.FirstName),
                                  new XAttribute("LastName", data.LastName),
                                  new XAttribute("GenderId", data.Gender.Id),
                                  new XAttribute("MartialStatus", data.MartialStatus),
                                  new XAttribute("Nationality", data.Nationality),
                                  new XAttribute("AccountNo", data.Email),
                                  new XAttribute("BloodGroup", data.BloodGroup),
                                  new XAttribute("DOB", data.DOB),
                                   new XAttribute("DrivingLicenseNo", data.PlaceOfBirth),
                                  new XAttribute("ESINumber", data.ResidentialStatus),
                                  new XAttribute("PFNumber", data.MobileNo),
                                  new XAttribute("Spouse", data.Spouse),
                                  new XAttribute("PAN", string.Empty),
                                  new XAttribute("Height", decimal.Zero),
                                  new XAttribute("Weight", decimal.Zero),
                                  new XAttribute("FatherName", data.FatherName),
                                  new XAttribute("PaymentAccountId", data.EmployeeType.Id));

                    propXElement.Add(info);
                }
            }
            return propXElement;
        }

        /// <summary>
        /// One RegistrationInfoData element per exported row, with Aadhaar always empty and
        /// DisableTCS always 0.
        /// </summary>
        public XElement PFAccountDataXElement()
        {
            XElement propXElement = new XElement("RegistrationInfo");
            int i = 0;

            foreach (var data in _employeeMstDataSource)
            {
                i++;
                if (i < _employeeMstDataSource.Count)
                {
                    XElement info = new XElement("RegistrationInfoData", new XAttribute("MenuItemId", _masterTypeId),
                                  new XAttribute("TransId", _masterTypeId),
                                  new XAttribute("EmployeeName", data.BaseData.Name),
                                  new XAttribute("PAN", data.PANNo),
                                  new XAttribute("TIN", data.PFNumber),
                                  new XAttribute("GST", data.PFJoinDate),
                                   new XAttribute("CST", data.FamilyPFNo),
                                   new XAttribute("LicenceNo", data.ProbationPeriod),
                                  new XAttribute("CENo", data.UAN),
                                  new XAttribute("CEDivision", data.NoneedPF),
                                  new XAttribute("Aadhaar", string.Empty),
                                  new XAttribute("DisableTCS", 0));
                    propXElement.Add(info);
                }
            }
            return propXElement;
        }

        /// <summary>
        /// One LabourContractInfoData element per exported row. Unlike the other sections, TransId
        /// here is the row's Department Id rather than the master type id.
        /// </summary>
        public XElement JoiningDetailsXElementData()
        {
            XElement propXElement = new XElement("LabourContractInfo");
            int i = 0;

            foreach (var data in _employeeMstDataSource)
            {
                i++;
                if (i < _employeeMstDataSource.Count)
                {
                    XElement info = new XElement("LabourContractInfoData", new XAttribute("MenuItemId", _masterTypeId),
                   new XAttribute("TransId", data.Department.Id),
                                  new XAttribute("EmployeeName", data.BaseData.Name),
                                  new XAttribute("ContractType", data.Status),
                                  new XAttribute("DateOfContract", data.JoinedOn),
                                  new XAttribute("ExpiryDate", data.ConfirmationDate),
                                  new XAttribute("DesignationId", data.Designation.Id),
                                  new XAttribute("Description", data.NoticePeriod));
                    propXElement.Add(info);
                }
            }
            return propXElement;
        }

        /// <summary>
        /// One BankInfoData element per exported row. Only the first account slot is filled from
        /// the row's bank fields, and slot 3 is written as empty strings.
        /// </summary>
        public XElement BankAccountXElementData()
        {
            XElement propXElement = new XElement("BankInfo");
            int i = 0;

            foreach (var data in _employeeMstDataSource)
            {
                i++;
                if (i < _employeeMstDataSource.Count)
                {
                    XElement info = new XElement("BankInfoData", new XAttribute("MenuItemId", _masterTypeId),
                                  new XAttribute("TransId", _masterTypeId),
                                  new XAttribute("EmployeeName", data.BaseData.Name),
                                  new XAttribute("AccountNo1", data.AccountNo.Trim()),
                                  new XAttribute("AccountName1", data.AccountName.Trim()),
                                  new XAttribute("BankName1", ((data.BankName.Trim()))),
                                  new XAttribute("BankBranch1", data.BankBranch.Trim()),
                                  new XAttribute("IFSCCode1", data.IFSCCode.Trim()),
                                  new XAttribute("MICRCode1", data.MICRCode.Trim()),
                                  new XAttribute("BranchDetails1", data.BranchDetails.Trim()),
                                   new XAttribute("AccountNo2", data.NoneedESI),
                                  new XAttribute("AccountName2", string.Empty),
                                  new XAttribute("BankName2", string.Empty),
                                  new XAttribute("BankBranch2", string.Empty),
                                  new XAttribute("IFSCCode2", string.Empty),
                                  new XAttribute("MICRCode2", string.Empty),
                                  new XAttribute("BranchDetails2", string.Empty),
                                  new XAttribute("AccountNo3", string.Empty),
                                  new XAttribute("AccountName3", string.Empty),
                                  new XAttribute("BankName3", string.Empty),
                                  new XAttribute("BankBranch3", string.Empty),
                                  new XAttribute("IFSCCode3", string.Empty),
                                  new XAttribute("MICRCode3", string.Empty),
                                  new XAttribute("BranchDetails3", string.Empty));


                    propXElement.Add(info);
                }
            }
            return propXElement;
        }

        /// <summary>
        /// One HealthCardInfoData element per exported row, built from the row's ESI fields.
        /// </summary>
        public XElement ESIAccountXElementData()
        {
            XElement propXElement = new XElement("HealthCardInfo");
            int i = 0;

            foreach (var data in _employeeMstDataSource)
            {
                i++;
                if (i < _employeeMstDataSource.Count)
                {
                    XElement info = new XElement("HealthCardInfoData", new XAttribute("MenuItemId", _masterTypeId),
                                  new XAttribute("TransId", _masterTypeId),
                                  new XAttribute("EmployeeName", data.BaseData.Name),
                                  new XAttribute("OrganisationName", data.ESIDetails),
                                  new XAttribute("HealthCardName", data.ESIName),
                                  new XAttribute("HealthCardNo", data.ESINo),
                                  new XAttribute("IssueDate", data.ESIJoiningDate),
                                   new XAttribute("ExpiryDate", data.MarriageDate));
                    propXElement.Add(info);
                }
            }
            return propXElement;
        }

        /// <summary>
        /// One LabourCardInfoData element per exported row. ExpiryDate is always the session's
        /// default date, not a row value.
        /// </summary>
        public XElement LWFAccountXElementData()
        {
            XElement propXElement = new XElement("LabourCardInfo");
            int i = 0;

            foreach (var data in _employeeMstDataSource)
            {
                i++;
                if (i < _employeeMstDataSource.Count)
                {
                    XElement info = new XElement("LabourCardInfoData", new XAttribute("MenuItemId", _masterTypeId),
                                  new XAttribute("TransId", _masterTypeId),
                                  new XAttribute("EmployeeName", data.BaseData.Name),
                                  new XAttribute("LabourCardNo", data.Category),
                                  new XAttribute("IssuedBy", data.Periodicity),
                                  new XAttribute("IssueDate", data.LWFJoinDate),
                                   new XAttribute("ExpiryDate", LoginUserSession._defaultDate),
                                  new XAttribute("Nationality", data.Payment),
                                  new XAttribute("Comments", data.OtherDetails));
                    propXElement.Add(info);
                }
            }
            return propXElement;
        }

        /// <summary>
        /// Builds PayPositionData elements from the position rows. Multiple holds the 1-based
        /// sequence number of the row among the qualifying rows.
        /// </summary>
        public XElement SavePayPositionXElement()
        {
            XElement propXElement = new XElement("Employee");
            int i = 0;

            foreach (var data in _positionDataSource)
            {
                // Rows without a category type, or with an Id of zero or less, are skipped and do
                // not advance i.
                if (data.CategoryType != null && data.CategoryType.Id > 0)
                {
                    i++;
                    // i counts only qualifying rows but is compared with the full Count. With four
                    // rows of which three qualify, i reaches 3, which is below 4, so all three are
                    // written. If all four qualify, the fourth is dropped.
                    if (i < _positionDataSource.Count)
                    {
                        XElement info = new XElement("PayPositionData", new XAttribute("MenuItemId", _masterTypeId),
                                      new XAttribute("EmployeeName", data.Employee),
                                      new XAttribute("Date", data.EffectiveFrom),
                                      new XAttribute("BranchId", _employeeMstData.BaseData.Id),
                                      new XAttribute("ExecutiveId", data.Category.Id),
                                      new XAttribute("InterestAccountId", data.CategoryType.Id),
                                      new XAttribute("PaymentAccountId", 0),
                                      new XAttribute("InstallmentDate", data.EffectiveTo),
                                      new XAttribute("Remarks", string.Empty),
                                      new XAttribute("Multiple", i),
                                      new XAttribute("Penality", 0));

                        
                        propXElement.Add(info);
                    }
                }
            }
            return propXElement;
        }
        /// <summary>
        /// Returns the first EmployeeTypeList entry whose Id matches. When there is no match,
        /// including when the list is empty, it returns a new MstType rather than null.
        /// </summary>
        public MstType GetBasisBasedOnId(long mstId)
        {
            foreach (MstType dt in EmployeeTypeList)
            {
                if (dt.Id == mstId)
                {
                    return dt;
                }
            }
            return new MstType();
        }
    }

}
