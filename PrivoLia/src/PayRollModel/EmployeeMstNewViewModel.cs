/*
 * Holds the editable state of one employee record for a payroll entry screen and turns it into an
 * XML tree for saving. The constructor loads lookup lists through ListHelper and seeds the
 * position and salary collections with one blank row each, and ClearingValues returns the shared
 * _employeeMstData object to that same starting shape. SaveMasterAndPropertiesXElementData is the
 * save entry point: it builds an Mst root holding one MstData element and hangs one child section
 * per area under it, with the caller's validity flags deciding which optional sections appear.
 * Each section builder reads _employeeMstData directly and stamps BaseData.TypeId and BaseData.Id
 * on its rows, so the base data and the nested objects must be filled before saving.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.PayRollModel
{
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;

    /// <summary>
    /// View model whose public fields are read and written directly by the screen; _employeeMstData
    /// is the single object that every builder, reset and lookup method in this class works on.
    /// </summary>
    public class EmployeeMstNewViewModel
    {
        #region Fields

        /// <summary>
        /// Supplies the lookup lists loaded in the constructor, each fetched by an MstTypeId.
        /// </summary>
        private ListHelper lh;
        private DataConnHelper dch;

        /// <summary>
        /// Shared record for the employee being edited; ClearingValues resets it in place rather
        /// than replacing it, so references held elsewhere stay valid.
        /// </summary>
        public EmployeeMstData _employeeMstData;
        public EmployeePayrollImportData _empImportData;
        /// <summary>
        /// Starts with one empty EmployeePayrollImportData entry, added in the constructor.
        /// </summary>
        public ObservableCollection<EmployeePayrollImportData> _employeeMstDataSource;
        public List<string> MartialStatusList;
        public List<CommonMstData> GenderList;
        /// <summary>
        /// Created empty by the constructor and not filled anywhere in this class, so
        /// GetBasisBasedOnId finds nothing until the list is populated from outside.
        /// </summary>
        public List<MstType> EmployeeTypeList;
        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> DepartmentList;
        public List<CommonMstData> DesignationList;
        public List<MstType> CategoryTypeList;
        public List<CommonMstData> CategoryList; // It Holds Pay Locations List
        public List<CommonMstData> PayStructureList;
        /// <summary>
        /// Also created empty; GetAccountTypeBasedOnId searches it, so it needs to be populated
        /// before lookups can match.
        /// </summary>
        public List<MstType> AccountTypeList;
        public EmpCodeSettingsData _empCodeSettingsData;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Builds all helpers and collections before loading any lookups, so every list field
        /// exists before the screen binds to it. Each ListHelper call is a separate fetch made at
        /// construction time.
        /// </summary>
        public EmployeeMstNewViewModel()
        {
            lh = new ListHelper();
            dch = new DataConnHelper();
            _employeeMstData = new EmployeeMstData();
            _empImportData = new EmployeePayrollImportData();
            _employeeMstDataSource = new ObservableCollection<EmployeePayrollImportData>();
            // Each collection is seeded with exactly one blank entry; the count-based checks in
            // PositionXelementData, SavePayPositionXElement and SalaryXElement never write the
            // last entry, so a collection holding only this seed produces no rows.
            _employeeMstDataSource.Add(new EmployeePayrollImportData());
            _employeeMstData.PositionDataSource.Add(new EmployeePositionData());
            _employeeMstData.SalaryDataSource.Add(new EmpJoiningDetailsData());
            GroupList = new List<MstType>();
            EmployeeTypeList = new List<MstType>();
            CategoryTypeList = new List<MstType>();
            AccountTypeList = new List<MstType>();
            // These empty lists are replaced a few lines below by the ListHelper results, so the
            // value that survives construction is whatever the helper returns.
            CategoryList = new List<CommonMstData>();
            PayStructureList = new List<CommonMstData>();
            DepartmentList = lh.GetCommonMstDataList(MstTypeId.Departments);
            DesignationList = lh.GetCommonMstDataList(MstTypeId.EmployeeDesignation);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.PayPeriodByLocations);
            GenderList = lh.GetCommonMstDataList(MstTypeId.Gender);
            // The single category type built here carries the same MstTypeId that CategoryList was
            // loaded with, so the two lists line up.
            CategoryTypeList = GetCategoryTypeList();
            MartialStatusList = GetMartialStatusList();
            PayStructureList = lh.GetCommonMstDataList(MstTypeId.PaymentAccTypes);
            _empCodeSettingsData = new EmpCodeSettingsData();
        }

        #endregion Constructor

        #region List Collections as Data Source

        /// <summary>
        /// Fixed two-entry list; these exact strings are the values that end up in
        /// EmpPersonalInfoData.MartialStatus and then in the MartialStatus XML attribute.
        /// </summary>
        private List<string> GetMartialStatusList()
        {
            List<string> statusList = new List<string>();
            statusList.Add("Married");
            statusList.Add("UnMarried");
            return statusList;
        }

        /// <summary>
        /// Returns a one-element list whose Id is the numeric value of
        /// MstTypeId.PayPeriodByLocations converted to long, matching the long Id type of MstType.
        /// </summary>
        public List<MstType> GetCategoryTypeList()
        {
            List<MstType> list = new List<MstType>();
            MstType type = new MstType();
            // Convert.ToInt64 takes the enum's underlying numeric value, the same key passed to
            // GetCommonMstDataList for CategoryList.
            type.Id = Convert.ToInt64(MstTypeId.PayPeriodByLocations);
            type.Name = "Pay Locations";
            list.Add(type);
            return list;
        }

        #endregion List Collections as Data Source

        #region Methods

        /// <summary>
        /// Resets the form for a new entry. Text fields become empty strings rather than null
        /// because the save and validation paths call Trim on many of them and would throw on null.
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
            // Date fields reset to the current moment rather than to a fixed default.
            _employeeMstData.EmpPersonalInfoData.DOB = DateTime.Now;
            _employeeMstData.EmpPersonalInfoData.MarriageDate = DateTime.Now;
            _employeeMstData.EmpPersonalInfoData.Spouse = string.Empty;
            // Gender, Department and Designation become null here, so they must be reassigned
            // before SavePersonalInfoXElementData or JoiningDetailsXElementData run, since both
            // read .Id from them without a null check.
            _employeeMstData.EmpPersonalInfoData.Gender = null;
            _employeeMstData.EmpPersonalInfoData.Nationality = string.Empty;
            _employeeMstData.EmpPersonalInfoData.ResidentialStatus = string.Empty;
            _employeeMstData.EmpPersonalInfoData.PlaceOfBirth = string.Empty;
            _employeeMstData.EmpPersonalInfoData.Email = string.Empty;

            _employeeMstData.EmpPermanentAddressData.Address1 = string.Empty;
            _employeeMstData.EmpPermanentAddressData.Address2 = string.Empty;
            _employeeMstData.EmpPermanentAddressData.City = string.Empty;
            _employeeMstData.EmpPermanentAddressData.State = string.Empty;
            _employeeMstData.EmpPermanentAddressData.Country = string.Empty;
            _employeeMstData.EmpPermanentAddressData.PinCode = string.Empty;
            _employeeMstData.EmpPermanentAddressData.Phone = string.Empty;

            _employeeMstData.JoiningData.JoinedOn = DateTime.Now;
            _employeeMstData.JoiningData.Department = null;
            _employeeMstData.JoiningData.Designation = null;
            _employeeMstData.JoiningData.NoticePeriod = string.Empty;
            _employeeMstData.JoiningData.ProbationPeriod = string.Empty;
            _employeeMstData.JoiningData.Status = string.Empty;
            _employeeMstData.JoiningData.ConfirmationDate = DateTime.Now;
            _employeeMstData.JoiningData.AccountNo = string.Empty;
            _employeeMstData.JoiningData.AccountName = string.Empty;
            _employeeMstData.JoiningData.BankName = string.Empty;
            _employeeMstData.JoiningData.BankBranch = string.Empty;
            _employeeMstData.JoiningData.IFSCCode = string.Empty;
            _employeeMstData.JoiningData.MICRCode = string.Empty;
            _employeeMstData.JoiningData.BranchDetails = string.Empty;

            _employeeMstData.JoiningData.NoneedESI = false;
            _employeeMstData.JoiningData.ESIName = string.Empty;
            _employeeMstData.JoiningData.ESINo = string.Empty;
            _employeeMstData.JoiningData.ESIJoiningDate = DateTime.Now;
            _employeeMstData.JoiningData.ESIDetails = string.Empty;

            _employeeMstData.JoiningData.UAN = 0;
            _employeeMstData.JoiningData.PANNo = string.Empty;
            _employeeMstData.JoiningData.PFNumber = string.Empty;
            _employeeMstData.JoiningData.PFJoinDate = DateTime.Now;
            _employeeMstData.JoiningData.FamilyPFNo = string.Empty;

            _employeeMstData.JoiningData.Category = string.Empty;
            _employeeMstData.JoiningData.Periodicity = string.Empty;
            _employeeMstData.JoiningData.LWFJoinDate = DateTime.Now;

            _employeeMstData.JoiningData.Payment = 0;
            _employeeMstData.JoiningData.NoneedPF = false;
            _employeeMstData.JoiningData.OtherDetails = string.Empty;

            // Clearing and re-adding one blank entry restores the same single-entry shape the
            // constructor creates, keeping the drop-the-last-entry counting in the XML builders
            // consistent.
            _employeeMstData.PositionDataSource.Clear();
            _employeeMstData.PositionDataSource.Add(new EmployeePositionData());

            _employeeMstData.SalaryDataSource.Clear();
            _employeeMstData.SalaryDataSource.Add(new EmpJoiningDetailsData());
        }

        #endregion Methods

        #region XML Binding

        /// <summary>
        /// Builds the complete save document: root Mst, one MstData child, and section elements
        /// appended to MstData in a fixed order. Personal info, address, joining details, bank, ESI
        /// and PF sections depend on the caller's flags. Pay position, LWF and salary are always
        /// appended, even when they end up empty. Photo is added only when ImagePath is non-empty.
        /// With all six flags false, MstData still holds PayPosition, LabourCardInfo and Salary.
        /// </summary>
        public XElement SaveMasterAndPropertiesXElementData(bool personalInfoDataIsValid, bool addressDataIsValid, bool bankAccountDataIsValid, bool joiningDetailsDataIsValid, bool esiAccountDataIsValid, bool pfAccountDataIsValid)
        {
            XElement masterAndPropertiesXElement = new XElement("Mst");
            // Building the master element first also sets BaseData.RoleId as a side effect, before
            // any section is built.
            XElement masterDataXElement = SaveMasterXElementData();

            if (personalInfoDataIsValid == true)
            {
                XElement personalInfoXElement = SavePersonalInfoXElementData();
                masterDataXElement.Add(personalInfoXElement);
            }
            if (addressDataIsValid == true)
            {
                XElement permanentAddressXElement = SavePermanantAddressXElementData();
                masterDataXElement.Add(permanentAddressXElement);
            }
            if (joiningDetailsDataIsValid == true)
            {
                XElement joiningDetailsXElement = JoiningDetailsXElementData();
                masterDataXElement.Add(joiningDetailsXElement);
            }
            // Added unconditionally, between joining details and bank info; with no qualifying
            // rows it is an empty PayPosition element.
            XElement payPositionXElement = SavePayPositionXElement();
            masterDataXElement.Add(payPositionXElement);
            if (bankAccountDataIsValid == true)
            {
                XElement bankAccountXElement = BankAccountXElementData();
                masterDataXElement.Add(bankAccountXElement);
            }
            if (esiAccountDataIsValid == true)
            {
                XElement healthCardIAccountXElement = ESIAccountXElementData();
                masterDataXElement.Add(healthCardIAccountXElement);
            }
            if (pfAccountDataIsValid == true)
            {
                XElement registrationIAccountXElement = PFAccountDataXElement();
                masterDataXElement.Add(registrationIAccountXElement);
            }
            // LWF data has no flag of its own, so a LabourCardInfo section is written on every
            // save.
            XElement labourCardInfoXElement = LWFAccountXElementData();
            masterDataXElement.Add(labourCardInfoXElement);

            // Same non-empty check that PhotoDataXElement makes internally; checking here avoids
            // adding an empty Photo element.
            if (string.IsNullOrEmpty(_employeeMstData.JoiningData.ImagePath) == false)
            {
                XElement photoDataXElement = PhotoDataXElement();
                masterDataXElement.Add(photoDataXElement);
            }
            // MstData has no parent when it is attached here, so LINQ to XML attaches that same
            // element rather than a copy, and the Salary section added on the next lines still
            // ends up inside the returned tree as MstData's last child.
            masterAndPropertiesXElement.Add(masterDataXElement);
            XElement salaryXElement = SalaryXElement();
            masterDataXElement.Add(salaryXElement);
            return masterAndPropertiesXElement;
        }

        /// <summary>
        /// Creates the MstData element with base attributes, the logged-in user id and a creation
        /// stamp. It also writes RoleId back into _employeeMstData.BaseData, so calling it changes
        /// the model, not just the output.
        /// </summary>
        public XElement SaveMasterXElementData()
        {
            // Date and time are formatted separately, as yyyy-MM-dd and 24-hour HH:mm:ss, giving
            // two attributes instead of one combined timestamp.
            string createdDate = DateTime.Now.ToString("yyyy-MM-dd");
            string createdTime = String.Format("{0:HH:mm:ss}", DateTime.Now);
            // TypeId below 1100 maps to the fixed EmployeesAndDoctors role; otherwise the type id
            // itself becomes the role. For example, TypeId 1200 gives RoleId 1200, while TypeId
            // 1050 gives the constant role value.
            if (_employeeMstData.BaseData.TypeId < 1100)
            {
                _employeeMstData.BaseData.RoleId = Convert.ToInt32(MstRoleId.EmployeesAndDoctors);
            }
            else
            {
                _employeeMstData.BaseData.RoleId = _employeeMstData.BaseData.TypeId;
            }

            // Name, Code and Description are trimmed, so they must be non-null; ClearingValues
            // leaves them empty for that reason.
            XElement employeeMstDataXElement = new XElement("MstData",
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

            return employeeMstDataXElement;
        }


        /// <summary>
        /// Writes one PersonalInfoData row. Several attributes carry fields other than their names:
        /// AccountNo receives Email, DrivingLicenseNo receives PlaceOfBirth, ESINumber receives
        /// ResidentialStatus, PFNumber receives MobileNo, and PaymentAccountId receives
        /// EmployeeType.Id. PAN, Height and Weight are fixed placeholders. Gender and EmployeeType
        /// must be non-null or the .Id reads throw.
        /// </summary>
        public XElement SavePersonalInfoXElementData()
        {
            XElement employeeInfoDataXElement = new XElement("PersonalInfo",
                new XElement("PersonalInfoData",
                        new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                        new XAttribute("MstId", _employeeMstData.BaseData.Id),
                        new XAttribute("FirstName", _employeeMstData.EmpPersonalInfoData.FirstName),
                        new XAttribute("LastName", _employeeMstData.EmpPersonalInfoData.LastName),
                        new XAttribute("GenderId", _employeeMstData.EmpPersonalInfoData.Gender.Id),
                        new XAttribute("MartialStatus", _employeeMstData.EmpPersonalInfoData.MartialStatus),
                        new XAttribute("Nationality", _employeeMstData.EmpPersonalInfoData.Nationality),
                        new XAttribute("AccountNo", _employeeMstData.EmpPersonalInfoData.Email),
                        new XAttribute("BloodGroup", _employeeMstData.EmpPersonalInfoData.BloodGroup),
                        new XAttribute("DOB", _employeeMstData.EmpPersonalInfoData.DOBAsString),
                        new XAttribute("DrivingLicenseNo", _employeeMstData.EmpPersonalInfoData.PlaceOfBirth),
                        new XAttribute("ESINumber", _employeeMstData.EmpPersonalInfoData.ResidentialStatus),
                        new XAttribute("PFNumber", _employeeMstData.EmpPersonalInfoData.MobileNo),
                        new XAttribute("Spouse", _employeeMstData.EmpPersonalInfoData.Spouse),
                        new XAttribute("PAN", String.Empty),
                        new XAttribute("Height", 0),
                        new XAttribute("Weight", 0),
                        new XAttribute("FatherName", _employeeMstData.EmpPersonalInfoData.FatherName),
                        new XAttribute("PaymentAccountId", _employeeMstData.EmployeeType.Id)));
            return employeeInfoDataXElement;
        }

        /// <summary>
        /// Writes the permanent address as one row with the same TypeId-based MenuItemId and
        /// TransId as the other sections; fields are written untrimmed, unlike the bank section.
        /// </summary>
        public XElement SavePermanantAddressXElementData()
        {
            XElement permanentAddressDataXElement = new XElement("PermanentAddress",
                new XElement("PermanentAddressData",
                    new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("MstId", _employeeMstData.BaseData.Id),
                    new XAttribute("Address1", _employeeMstData.EmpPermanentAddressData.Address1),
                    new XAttribute("Address2", _employeeMstData.EmpPermanentAddressData.Address2),
                    new XAttribute("City", _employeeMstData.EmpPermanentAddressData.City),
                    new XAttribute("State", _employeeMstData.EmpPermanentAddressData.State),
                    new XAttribute("Country", _employeeMstData.EmpPermanentAddressData.Country),
                    new XAttribute("PIN", _employeeMstData.EmpPermanentAddressData.PinCode),
                    new XAttribute("Phone", _employeeMstData.EmpPermanentAddressData.Phone.ToString())));
            return permanentAddressDataXElement;
        }

        /// <summary>
        /// Maps PF and registration fields onto a RegistrationInfoData row: TIN holds PFNumber, GST
        /// holds PFJoinDate, CST holds FamilyPFNo, LicenceNo holds ProbationPeriod, CENo holds UAN,
        /// and CEDivision holds NoneedPF as 1 or 0 through Convert.ToInt32. Aadhaar and the GST
        /// flags are written as fixed empty or zero values.
        /// </summary>
        public XElement PFAccountDataXElement()
        {
            // PFJoinDate is passed as a DateTime, so LINQ to XML writes it in xs:dateTime form
            // rather than the yyyy-MM-dd form used by SalaryXElement.
            XElement pfAccountXElement = new XElement("RegistrationInfo",
                new XElement("RegistrationInfoData",
                    new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("MstId", _employeeMstData.BaseData.Id),
                    new XAttribute("PAN", _employeeMstData.JoiningData.PANNo),
                    new XAttribute("TIN", _employeeMstData.JoiningData.PFNumber),
                    new XAttribute("GST", _employeeMstData.JoiningData.PFJoinDate),
                    new XAttribute("CST", _employeeMstData.JoiningData.FamilyPFNo),
                    new XAttribute("LicenceNo", _employeeMstData.JoiningData.ProbationPeriod),
                    new XAttribute("CENo", _employeeMstData.JoiningData.UAN),
                    new XAttribute("CEDivision", Convert.ToInt32(_employeeMstData.JoiningData.NoneedPF)),
                    new XAttribute("Aadhaar", string.Empty),
                    new XAttribute("DisableTCS", 0),
                    new XAttribute("GSTRegTypeId", 0),
                    new XAttribute("GSTValid", 0)));
            return pfAccountXElement;
        }

        /// <summary>
        /// Unlike the other sections, TransId here is the selected department's Id, not TypeId.
        /// Department and Designation must both be set, since their Id is read directly;
        /// DateOfContract and ExpiryDate carry JoinedOn and ConfirmationDate as xs:dateTime values.
        /// </summary>
        public XElement JoiningDetailsXElementData()
        {
            XElement joiningDataXElement = new XElement("LabourContractInfo",
                new XElement("LabourContractInfoData",
                    new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("TransId", _employeeMstData.JoiningData.Department.Id),
                    new XAttribute("MstId", _employeeMstData.BaseData.Id),
                    new XAttribute("ContractType", _employeeMstData.JoiningData.Status),
                    new XAttribute("DateOfContract", _employeeMstData.JoiningData.JoinedOn),
                    new XAttribute("ExpiryDate", _employeeMstData.JoiningData.ConfirmationDate),
                    new XAttribute("DesignationId", _employeeMstData.JoiningData.Designation.Id),
                    new XAttribute("Description", _employeeMstData.JoiningData.NoticePeriod)));

            return joiningDataXElement;
        }

        /// <summary>
        /// Writes bank details into the first of three account slots, trimming each value, so all
        /// seven bank strings must be non-null. The second slot reuses two attributes: AccountNo2
        /// carries NoneedESI as 1 or 0, and AccountName2 carries AccountType.Id, so AccountType
        /// must be set. All other slot-two and slot-three attributes are empty strings.
        /// </summary>
        public XElement BankAccountXElementData()
        {
            XElement bankInfoXelement = new XElement("BankInfo",
                new XElement("BankInfoData",
                    new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("MstId", _employeeMstData.BaseData.Id),
                    new XAttribute("AccountNo1", _employeeMstData.JoiningData.AccountNo.Trim()),
                    new XAttribute("AccountName1", _employeeMstData.JoiningData.AccountName.Trim()),
                    new XAttribute("BankName1", _employeeMstData.JoiningData.BankName.Trim()),
                    new XAttribute("BankBranch1", _employeeMstData.JoiningData.BankBranch.Trim()),
                    new XAttribute("IFSCCode1", _employeeMstData.JoiningData.IFSCCode.Trim()),
                    new XAttribute("MICRCode1", _employeeMstData.JoiningData.MICRCode.Trim()),
                    new XAttribute("BranchDetails1", _employeeMstData.JoiningData.BranchDetails.Trim()),

                    new XAttribute("AccountNo2", Convert.ToInt32(_employeeMstData.JoiningData.NoneedESI)),
                    new XAttribute("AccountName2", _employeeMstData.JoiningData.AccountType.Id),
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
                    new XAttribute("BranchDetails3", string.Empty)));
            return bankInfoXelement;
        }

        /// <summary>
        /// Maps ESI data onto a HealthCardInfoData row: OrganisationName holds ESIDetails,
        /// HealthCardName holds ESIName, HealthCardNo holds ESINo, IssueDate holds ESIJoiningDate,
        /// and ExpiryDate is taken from the personal info MarriageDate.
        /// </summary>
        public XElement ESIAccountXElementData()
        {
            XElement healthCardInfoXElement = new XElement("HealthCardInfo",
                new XElement("HealthCardInfoData",
                    new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("MstId", _employeeMstData.BaseData.Id),
                    new XAttribute("OrganisationName", _employeeMstData.JoiningData.ESIDetails),
                    new XAttribute("HealthCardName", _employeeMstData.JoiningData.ESIName),
                    new XAttribute("HealthCardNo", _employeeMstData.JoiningData.ESINo),
                    new XAttribute("IssueDate", _employeeMstData.JoiningData.ESIJoiningDate),
                    new XAttribute("ExpiryDate", _employeeMstData.EmpPersonalInfoData.MarriageDate)));
            return healthCardInfoXElement;
        }

        /// <summary>
        /// Maps LWF data onto a LabourCardInfoData row: LabourCardNo holds Category, IssuedBy holds
        /// Periodicity, Nationality holds Payment, and ExpiryDate takes the session-wide default
        /// date instead of an employee field.
        /// </summary>
        public XElement LWFAccountXElementData()
        {
            XElement labourCardInfoXElement = new XElement("LabourCardInfo",
                new XElement("LabourCardInfoData",
                    new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                    new XAttribute("MstId", _employeeMstData.BaseData.Id),
                    new XAttribute("LabourCardNo", _employeeMstData.JoiningData.Category),
                    new XAttribute("IssuedBy", _employeeMstData.JoiningData.Periodicity),
                    new XAttribute("IssueDate", _employeeMstData.JoiningData.LWFJoinDate),
                    new XAttribute("ExpiryDate", LoginUserSession._defaultDate),
                    new XAttribute("Nationality", _employeeMstData.JoiningData.Payment),
                    new XAttribute("Comments", _employeeMstData.JoiningData.OtherDetails)));
            return labourCardInfoXElement;
        }

        /// <summary>
        /// Returns a Photo element that holds one PhotoData row when ImagePath is set and is empty
        /// otherwise. The stored path is relative to the application's base directory.
        /// </summary>
        public XElement PhotoDataXElement()
        {
            string DestPhotoPath = string.Empty;
            XElement photoXElement = new XElement("Photo");
            if (string.IsNullOrEmpty(_employeeMstData.JoiningData.ImagePath) == false)
            {
                // The base directory's length decides how many leading characters are cut off. For
                // example, a base of C:\App\ (7 characters) turns C:\App\Photos\e1.jpg into
                // Photos\e1.jpg.
                string pathUpto = AppDomain.CurrentDomain.BaseDirectory;
                // Remove cuts by length only and does not check that ImagePath actually starts
                // with the base directory; a path shorter than the base directory makes Remove
                // throw ArgumentOutOfRangeException.
                DestPhotoPath = _employeeMstData.JoiningData.ImagePath.Remove(0, pathUpto.Length);
                XElement photoDataXElement = new XElement("PhotoData",
                new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                new XAttribute("TransId", 1),
                new XAttribute("MstId", _employeeMstData.BaseData.Id),
                new XAttribute("PhotoPath", DestPhotoPath),
                new XAttribute("Photo", ""));
                photoXElement.Add(photoDataXElement);
            }

            return photoXElement;
        }

        /// <summary>
        /// Writes position rows numbered 1, 2, … in RNo, reading CategoryType and Category from
        /// every row without null checks. Like the save version, the last entry is never written:
        /// with 3 rows, only rows 1 and 2 appear.
        /// </summary>
        public XElement PositionXelementData()
        {
            int slNo = 0;
            XElement xelem = new XElement("PayPosition");
            foreach (var data in _employeeMstData.PositionDataSource)
            {
                slNo++;
                // slNo has already been incremented, so the comparison is 1-based against Count;
                // the final row gives slNo == Count and is skipped.
                if (slNo < _employeeMstData.PositionDataSource.Count)
                {
                    XElement positionDataXElement = new XElement(
                    new XElement("PayPositionData",
                            new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                            new XAttribute("TransId", _employeeMstData.BaseData.TypeId),
                            new XAttribute("MstId", _employeeMstData.BaseData.Id),
                            new XAttribute("RNo", slNo),
                            new XAttribute("PayPeriodId", data.CategoryType.Id),
                            new XAttribute("PeriodicityId", data.Category.Id),
                            new XAttribute("FromDate", data.EffectiveFrom),
                            new XAttribute("ToDate", data.EffectiveTo),
                            new XAttribute("Select", 0),
                            new XAttribute("Days", 0),
                            new XAttribute("Comments", string.Empty)));

                    xelem.Add(positionDataXElement);
                }
            }
            return xelem;
        }

        /// <summary>
        /// The position builder used by the save path. It writes one PayPositionData row for each
        /// row whose CategoryType is set with a positive Id, numbering them in Multiple. Category
        /// and PayStructure must be non-null on those rows.
        /// </summary>
        public XElement SavePayPositionXElement()
        {
            XElement xelem = new XElement("PayPosition");

            int slNo = 0;

            foreach (var data in _employeeMstData.PositionDataSource)
            {
                // Rows without a chosen category type are skipped before slNo advances, so they
                // take no number.
                if (data.CategoryType != null && data.CategoryType.Id > 0)
                {
                    slNo++;
                    // slNo counts only qualifying rows but is compared with the total row count.
                    // For example, with rows A and B qualifying and a blank row C: A gets 1 < 3
                    // and B gets 2 < 3, so both are written and C is skipped. If all three
                    // qualify, the third reaches 3 < 3 and is dropped.
                    if (slNo < _employeeMstData.PositionDataSource.Count)
                    {
                        XElement positionDataXElement = new XElement("PayPositionData",
                            new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                            new XAttribute("TransId", _employeeMstData.BaseData.Id),
                            new XAttribute("Date", data.EffectiveFrom),
                            new XAttribute("BranchId", _employeeMstData.BaseData.Id),
                            new XAttribute("ExecutiveId", data.Category.Id),
                            new XAttribute("InterestAccountId", data.CategoryType.Id),
                            new XAttribute("PaymentAccountId", data.PayStructure.Id),
                            new XAttribute("InstallmentDate", data.EffectiveTo),
                            new XAttribute("Remarks", String.Empty),
                            new XAttribute("Multiple", slNo),
                            new XAttribute("Penality", 0));

                        xelem.Add(positionDataXElement);
                    }
                }
            }
            return xelem;
        }

        /// <summary>
        /// Writes one SalaryData row per salary entry with a positive amount, reusing attribute
        /// names from another record layout: Height holds Salary, Weight holds TDS,
        /// ProblemDescription holds Remarks, VisitNo holds the position number, and NextVisit takes
        /// the session default date.
        /// </summary>
        public XElement SalaryXElement()
        {
            XElement salarsyMainDatatXElement = new XElement("Salary");

            int slNo = 0;

            foreach (var data in _employeeMstData.SalaryDataSource)
            {
                slNo++;
                // Unlike SavePayPositionXElement, slNo advances for every row, including ones
                // skipped for a zero salary, so VisitNo keeps the row's position: rows with
                // salaries 5000, 0, 7000 and a blank last row yield VisitNo 1 and 3.
                if (slNo < _employeeMstData.SalaryDataSource.Count)
                {
                    // Entries with zero or negative Salary are left out entirely, so a row with
                    // only TDS or Remarks filled in is not saved.
                    if (data.Salary > 0)
                    {
                        // SalEffectiveFrom is formatted explicitly as yyyy-MM-dd, so this Date
                        // attribute holds no time part, unlike the DateTime-valued attributes in
                        // other sections.
                        XElement salaryXElement = new XElement(new XElement("SalaryData",
                            new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                            new XAttribute("TransId", _employeeMstData.BaseData.Id),
                            new XAttribute("VisitNo", slNo),
                            new XAttribute("Height", data.Salary),
                            new XAttribute("Weight", data.TDS),
                            new XAttribute("BP", 0),
                            new XAttribute("ProblemDescription", data.Remarks),
                            new XAttribute("NextVisit", LoginUserSession._defaultDate),
                            new XAttribute("RegNo", string.Empty),
                            new XAttribute("Date", data.SalEffectiveFrom.ToString("yyyy-MM-dd")),
                            new XAttribute("DiseaseId", 0),
                            new XAttribute("DoctorId", 0),
                            new XAttribute("PatientId", 0)));
                        salarsyMainDatatXElement.Add(salaryXElement);
                    }
                }
            }
            return salarsyMainDatatXElement;
        }

        #endregion XML Binding

        #region MaxCode XML Binding

        /// <summary>
        /// Wraps the next employee code number and series in a MaxCode element for storing code
        /// settings. PatientId carries maxCode and InvestigationDetails carries empSeries, and
        /// TransId is fixed at 1.
        /// </summary>
        public XElement EmpMaxCodeDataXElement(int maxCode, string empSeries)
        {
            XElement emppMaxCodeXElem = new XElement("MaxCode");
            XElement innerXemele = new XElement("MaxCodeData",
                new XAttribute("MenuItemId", _employeeMstData.BaseData.TypeId),
                new XAttribute("TransId", 1),
                new XAttribute("RNo", 0),
                new XAttribute("DoctorId", 0),
                new XAttribute("PatientId", maxCode),
                new XAttribute("InvestigationId", 0),
                new XAttribute("InvestigationDetails", empSeries));
            emppMaxCodeXElem.Add(innerXemele);
            return emppMaxCodeXElem;
        }

        #endregion MaxCode XML Binding

        /// <summary>
        /// Linear search of EmployeeTypeList by Id that never returns null: with no match, it
        /// returns a new default MstType, so callers can read its fields without a null check but
        /// must treat a default Id as "not found".
        /// </summary>
        public MstType GetBasisBasedOnId(long mstId)
        {
            foreach (var item in EmployeeTypeList)
            {
                if (item.Id == mstId)
                {
                    return item;
                }
            }
            return new MstType();
        }

        /// <summary>
        /// Same search pattern over AccountTypeList; the int argument widens to long for the
        /// comparison, and a miss yields a fresh default MstType.
        /// </summary>
        public MstType GetAccountTypeBasedOnId(int mstId)
        {
            foreach (var item in AccountTypeList)
            {
                if (item.Id == mstId)
                {
                    return item;
                }
            }
            return new MstType();
        }

        #region Validation

        public bool EnteredPersonalInfoDataIsValid(EmployeePersonalInfoData data)
        {
            if (string.IsNullOrEmpty(data.FirstName.Trim()) &&
                string.IsNullOrEmpty(data.LastName.Trim()) &&
                data.DOB == DateTime.Now &&
                string.IsNullOrEmpty(data.FatherName.Trim()) &&
                data.Gender.Id <= 0 &&
                string.IsNullOrEmpty(data.BloodGroup.Trim()) &&
                string.IsNullOrEmpty(data.MartialStatus.Trim()) &&
                data.MarriageDate != DateTime.Now)
            {
            }
            return true;
        }

        /// <summary>
        /// Address data counts as invalid only when all seven fields are blank after trimming; any
        /// single non-blank field, such as City alone, makes it valid. Every field must be non-null
        /// because each one is trimmed.
        /// </summary>
        public bool EnteredAddressDataIsValid(EmployeePermanentAddressData data)
        {
            // && across all seven checks means the false branch needs every field empty or
            // whitespace; this result is what the caller passes as addressDataIsValid when saving.
            if (string.IsNullOrEmpty(data.Address1.Trim()) &&
                string.IsNullOrEmpty(data.Address2.Trim()) &&
                string.IsNullOrEmpty(data.City.Trim()) &&
                string.IsNullOrEmpty(data.State.Trim()) &&
                string.IsNullOrEmpty(data.Country.Trim()) &&
                string.IsNullOrEmpty(data.PinCode.Trim()) &&
                string.IsNullOrEmpty(data.Phone.Trim()))
            {
                return false;
            }
            return true;
        }

        public bool EnteredBAnkAccountDataIsValid(EmpJoiningDetailsData data)
        {
            if (string.IsNullOrEmpty(data.AccountNo.Trim()) &&
                string.IsNullOrEmpty(data.AccountName.Trim()) &&
                string.IsNullOrEmpty(data.BankName.Trim()) &&
                string.IsNullOrEmpty(data.BankBranch.Trim()) &&
                string.IsNullOrEmpty(data.IFSCCode.Trim()) &&
                string.IsNullOrEmpty(data.MICRCode.Trim()) &&
                string.IsNullOrEmpty(data.BranchDetails.Trim()) &&
                data.NoneedESI != false)
            {
            }
            return true;
        }

        public bool EnteredJoiningDataIsValid(EmpJoiningDetailsData data)
        {
            if (data.JoinedOn == DateTime.Now)
            {
            }
            return true;
        }

        public bool EnteredESIAccountDataIsValid(EmpJoiningDetailsData data)
        {
            if (string.IsNullOrEmpty(data.IPNo.Trim()) &&
                 string.IsNullOrEmpty(data.Name) &&
                 data.DOB == DateTime.Now)
            {
            }
            return true;
        }

        public bool EnteredPFAccountDataIsValid(EmpJoiningDetailsData data)
        {
            if (data.UAN <= 0 &&
                data.PFJoinDate == DateTime.Now)
            {
            }
            return true;
        }

        #endregion Validation

    }
}
