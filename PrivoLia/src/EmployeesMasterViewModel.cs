/*
 * Builds the XML that saves an employee master record from the data held in this view model.
 * SaveMasterAndPropertiesXElementData is the entry point: it takes the MstData element from
 * SaveMasterXElementData, attaches the personal info, permanent address and educational info
 * sections to it, and wraps the result in an Mst root. Each section stamps its rows with
 * BaseData.Id as MstId and BaseData.TypeId as both MenuItemId and TransId, so BaseData must be
 * filled before saving. Educational rows come from the observable collection, and its last entry
 * is never written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using System.Collections.ObjectModel;

    public class EmployeesMasterViewModel
    {
        /// <summary>
        /// Source of every attribute in the generated XML. BaseData supplies the record keys, and
        /// empPersonalInfoData and empPermanentAddressData supply the section values.
        /// </summary>
        public EmployeeMasterData _employeeMasterData = null;
        public EmployeeEducationalInfoData _employeeEducationalInfo = null;
        ListHelper lh = null;
        /// <summary>
        /// Rows for the educational section. SaveEducationalXElement numbers them in enumeration
        /// order and leaves out the final row.
        /// </summary>
        public ObservableCollection<EmployeeEducationalInfoData> _empEducationalInfoDataSource = null;
        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> PayComponentTypeList = new List<CommonMstData>();

        public EmployeesMasterViewModel()
        {
            _employeeMasterData = new EmployeeMasterData();
            lh = new ListHelper();
            GroupList = new List<MstType>();
            _employeeEducationalInfo = new EmployeeEducationalInfoData();
            _empEducationalInfoDataSource = new ObservableCollection<EmployeeEducationalInfoData>();
            // The collection starts with one entry. Because the final entry is skipped on save,
            // this starting state alone produces an empty EducationalInfo element.
            _empEducationalInfoDataSource.Add(_employeeEducationalInfo);
        }

        /// <summary>
        /// Returns a new list of three fixed basis names on each call, so a caller can modify it
        /// without affecting later calls.
        /// </summary>
        private List<string> GetBasisList()
        {
            List<string> lstBasis = new List<string>();
            lstBasis.Add("AbsoluteAmount");
            lstBasis.Add("ComputedAmount");
            lstBasis.Add("ConditionalAmount");
            return lstBasis;
        }

        /// <summary>
        /// Sets the three trimmed fields to empty strings rather than null, so
        /// SaveMasterXElementData can still call Trim on them afterwards.
        /// </summary>
        public void ClearingValues()
        {
            _employeeMasterData.BaseData.Name = string.Empty;
            _employeeMasterData.BaseData.Code = string.Empty;
            _employeeMasterData.BaseData.Description = string.Empty;
        }



        public XElement SaveMasterAndPropertiesXElementData()
        {
            XElement xmlOfCreateBankAccount = new XElement("Mst");

            // This element is built first because the three sections are added as its children,
            // not as siblings under Mst.
            XElement xMstAccountData = SaveMasterXElementData();

            XElement xmlOfPersonalInfoData = SavePermanantAddressXElementData();
            XElement xmlOfPermanentAdress = SavePersonalInfoXElementData();
            XElement xmlOfEducationalInfo = SaveEducationalXElement();
            // Children appear under MstData in the order added: the PersonalInfo element first,
            // then PermanentAddress, then EducationalInfo.
            xMstAccountData.Add(xmlOfPermanentAdress, xmlOfPersonalInfoData, xmlOfEducationalInfo);
            xmlOfCreateBankAccount.Add(xMstAccountData);

            return xmlOfCreateBankAccount;
        }


        public XElement SaveMasterXElementData()
        {
            // Name, Code and Description must be non-null because Trim is called on them. The
            // other values are written as they stand, and XAttribute throws ArgumentNullException
            // for any null value.
            XElement xmlOfMstData = new XElement("MstData",
                                 new XAttribute("MstId", _employeeMasterData.BaseData.Id),
                                 new XAttribute("Name", _employeeMasterData.BaseData.Name.Trim()),
                                 new XAttribute("TypeId", _employeeMasterData.BaseData.TypeId),
                                 new XAttribute("ParentId", _employeeMasterData.BaseData.ParentId),
                                 new XAttribute("Code", _employeeMasterData.BaseData.Code.Trim()),
                                 new XAttribute("Description", _employeeMasterData.BaseData.Description.Trim()),
                                 new XAttribute("Inactive", _employeeMasterData.BaseData.Inactive),
                                 new XAttribute("GroupId", _employeeMasterData.BaseData.GroupId)
                                 );
            return xmlOfMstData;
        }

        public XElement SavePersonalInfoXElementData()
        {
            // Values are written without trimming. DOB uses the DOBAsString form, and GenderId
            // takes the Gender value.
            XElement xmlOfPersonalInfo = new XElement("PersonalInfo",
                                  new XElement("PersonalInfoData",
                                  new XAttribute("MenuItemId", _employeeMasterData.BaseData.TypeId),
                                  new XAttribute("TransId", _employeeMasterData.BaseData.TypeId),
                                  new XAttribute("MstId", _employeeMasterData.BaseData.Id),
                                  new XAttribute("FirstName", _employeeMasterData.empPersonalInfoData.FirstName),
                                  new XAttribute("LastName", _employeeMasterData.empPersonalInfoData.LastName),
                                 new XAttribute("DOB", _employeeMasterData.empPersonalInfoData.DOBAsString),
                                   new XAttribute("FatherName", _employeeMasterData.empPersonalInfoData.FatherName),
                                  new XAttribute("GenderId", _employeeMasterData.empPersonalInfoData.Gender),
                                  new XAttribute("BloodGroup", _employeeMasterData.empPersonalInfoData.BloodGroup),
                                  new XAttribute("MartialStatus", _employeeMasterData.empPersonalInfoData.MartialStatus),
                                  new XAttribute("MobileNo", _employeeMasterData.empPersonalInfoData.MobileNo)
                                  ));
            return xmlOfPersonalInfo;
        }
        public XElement SavePermanantAddressXElementData()
        {
            // The PostCode value is written under the attribute name PIN.
            XElement xmlOfPermanentAddress = new XElement("PermanentAddress",
                                 new XElement("PermanentAddressData",
                                 new XAttribute("MenuItemId", _employeeMasterData.BaseData.TypeId),
                                 new XAttribute("TransId", _employeeMasterData.BaseData.TypeId),
                                 new XAttribute("MstId", _employeeMasterData.BaseData.Id),
                                 new XAttribute("Address1", _employeeMasterData.empPermanentAddressData.Address1),
                                 new XAttribute("Address2", _employeeMasterData.empPermanentAddressData.Address2),
                                  new XAttribute("City", _employeeMasterData.empPermanentAddressData.City),
                                  new XAttribute("State", _employeeMasterData.empPermanentAddressData.State),
                                   new XAttribute("Country", _employeeMasterData.empPermanentAddressData.Country),
                                   new XAttribute("PIN", _employeeMasterData.empPermanentAddressData.PostCode),
                                   new XAttribute("Phone", _employeeMasterData.empPermanentAddressData.Phone)
                                 ));
            return xmlOfPermanentAddress;
        }
        public XElement SaveEducationalXElement()
        {
            // One-based row counter that serves both as the RNo value and as the test for the
            // final row.
            int intRowNumber = 0;
            XElement xmlOfEducationalInfo = new XElement("EducationalInfo");
            foreach (EmployeeEducationalInfoData item in _empEducationalInfoDataSource)
            {
                intRowNumber++;
                // Only rows before the last are written. With three entries, rows get RNo 1 and 2
                // and the third is dropped; with one entry, nothing is written.
                if (intRowNumber < _empEducationalInfoDataSource.Count)
                {
                    XElement xmlOfPayComponentProperty = new XElement("EducationalInfoData",
                    new XAttribute("MenuItemId", _employeeMasterData.BaseData.TypeId),
                    new XAttribute("TransId", _employeeMasterData.BaseData.TypeId),
                    new XAttribute("MstId", _employeeMasterData.BaseData.Id),
                    new XAttribute("RNo", intRowNumber),
                    new XAttribute("Qualification", item.Qualification),
                    new XAttribute("University", item.University),
                    new XAttribute("PassingYear", item.PassingYear),
                    new XAttribute("Specialisation", item.Specialisation),
                    new XAttribute("Percentage", item.Percentage)
                    );
                    xmlOfEducationalInfo.Add(xmlOfPayComponentProperty);
                }
            }
            return xmlOfEducationalInfo;
        }


    }
}
