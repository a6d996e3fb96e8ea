/*
 * Builds employee master records from XML for the employee screen and decides whether a save
 * inserts or updates. GetPayStructureMstTreeViewItem reads one master element's attributes into a
 * new tree-view item, then walks its named child sections to fill that item's lists and detail
 * objects. GetEducationalInfoDataList and GetShiftsInfoDataList instead append rows to the view
 * model's shared _employeeMstData, so they depend on state held by the rest of the control.
 * SaveMaster runs validation first and then branches on the editMode flag to the insert or update
 * routine.
 */
using DevExpress.Xpf.Core;
using GarlaRex;
using TalleTor.Helpers;
using TalleTor.Rules;
using PrivoLia;
using System;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Linq;
using System.Windows.Markup;
using GarlaRex;
using TalleTor.Rules;
using PrivoLia;
using TalleTor.Helpers;
using DevExpress.Xpf.Core;
using BrivaVio;
using System.Collections.ObjectModel;
using ValdaVio;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EmployeesUC.xaml
    /// </summary>
    public partial class EmployeesUC : UserControl, IMaster
    {
        /// <summary>
        /// Reads and writes the backing field masterTypeId directly, with no check on the value
        /// assigned.
        /// </summary>
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        #region Methods
        /// <summary>
        /// Turns one master XML element into a PayRollYearMstTreeViewItem whose EmployeeMstData
        /// holds the parsed record; mstTypeId is copied into BaseData.TypeId as given. The header
        /// attributes Name, MstId, ParentId, Code, Description, Inactive and GroupId are required:
        /// a missing one makes Attribute return null and the Value access throws, and a non-numeric
        /// value in a numeric field makes Convert throw FormatException.
        /// </summary>
        public PayRollYearMstTreeViewItem GetPayStructureMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            PayRollYearMstTreeViewItem tvi = new PayRollYearMstTreeViewItem();
            tvi.EmployeeMstData.BaseData.TypeId = mstTypeId;
            // The tree node's caption and BaseData.Name both come from the same Name attribute, so
            // they always start out equal.
            tvi.Header = mstXEle.Attribute("Name").Value;
            // Convert.ToInt64 parses the text, so MstId="42" gives 42, while MstId="" or "abc"
            // throws FormatException instead of defaulting to zero.
            tvi.EmployeeMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            tvi.EmployeeMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            tvi.EmployeeMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            tvi.EmployeeMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            tvi.EmployeeMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            // Inactive is parsed as an integer, so a value like "1" gives 1; a textual value such
            // as "true" would throw FormatException.
            tvi.EmployeeMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            tvi.EmployeeMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            // An element with no children returns an item carrying only the header fields, with
            // every list left as the item created it.
            if (mstXEle.HasElements)
            {
                foreach (XElement ele in mstXEle.Elements())
                {
                    // Element names are matched as strings, and XName.ToString includes any
                    // namespace in braces, so only unqualified names reach these cases; names not
                    // listed fall through the switch and are ignored.
                    switch (ele.Name.ToString())
                    {
                        // Each child of the EducationalInfo section becomes one appended row. Any
                        // attribute that is absent leaves that property at the value the new
                        // object starts with, rather than throwing.
                        case "EducationalInfo":

                            foreach (XElement XEle in ele.Elements())
                            {

                                EmployeeEducationalInfoData edInfoData = new EmployeeEducationalInfoData();

                                if (XEle.Attribute("Qualification") != null)
                                    edInfoData.Qualification = XEle.Attribute("Qualification").Value;
                                if (XEle.Attribute("University") != null)
                                    edInfoData.University = XEle.Attribute("University").Value;
                                if (XEle.Attribute("PassingYear") != null)
                                    edInfoData.PassingYear = Convert.ToInt32(XEle.Attribute("PassingYear").Value);
                                if (XEle.Attribute("Percentage") != null)
                                    edInfoData.Percentage = Convert.ToDecimal(XEle.Attribute("Percentage").Value);
                                if (XEle.Attribute("Specialisation") != null)
                                    edInfoData.Specialisation = XEle.Attribute("Specialisation").Value;

                                tvi.EmployeeMstData.EmpEducationalInfoDataSource.Add(edInfoData);

                            }
                            break;
                        // Shift rows are held in EmployeeEducationalInfoData objects and added to
                        // EmpShiftsInfoDataSource, taking the shift from FinanceAccountId and the
                        // start date from FinanceDate.
                        case "ShiftsInfo":
                            foreach (XElement XEle in ele.Elements())
                            {

                                EmployeeEducationalInfoData edInfoData = new EmployeeEducationalInfoData();

                                if (XEle.Attribute("FinanceAccountId") != null)
                                    edInfoData.Shifts = lh.GetCommonMstData(Convert.ToInt64(XEle.Attribute("FinanceAccountId").Value));
                                if (XEle.Attribute("FinanceDate") != null)
                                    edInfoData.EffectiveFrom = Convert.ToDateTime(XEle.Attribute("FinanceDate").Value);

                                tvi.EmployeeMstData.EmpShiftsInfoDataSource.Add(edInfoData);

                            }
                            break;
                        // PayLocation rows take their location from ExecutiveId and their start
                        // date from Date, and each child element appends one row.
                        case "PayLocation":
                            foreach (XElement XEle in ele.Elements())
                            {

                                EmployeePayLocationData edInfoData = new EmployeePayLocationData();

                                if (XEle.Attribute("ExecutiveId") != null)
                                    edInfoData.PayLocation = lh.GetCommonMstData(Convert.ToInt64(XEle.Attribute("ExecutiveId").Value));
                                if (XEle.Attribute("Date") != null)
                                    edInfoData.EffectiveFrom = Convert.ToDateTime(XEle.Attribute("Date").Value);

                                tvi.EmployeeMstData.EmpPayLocationDataSource.Add(edInfoData);

                            }
                            break;
                        // These sections are recognised by name but nothing is read from them, so
                        // their content has no effect on the returned item.
                        case "PayStructureComponentsData":
                            break;
                        // Unlike the list sections, PersonalInfoData is read from the attributes
                        // of the section element itself rather than from its children. If the
                        // section appears twice, the later one overwrites the fields it carries.
                        case "PersonalInfoData":
                            var personalInfoData=ele;

                            if (personalInfoData.Attribute("FirstName") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.FirstName = personalInfoData.Attribute("FirstName").Value;
                            if (personalInfoData.Attribute("LastName") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.LastName = personalInfoData.Attribute("LastName").Value;
                            if (personalInfoData.Attribute("DOB") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.DOB = Convert.ToDateTime(personalInfoData.Attribute("DOB").Value);
                            if (personalInfoData.Attribute("FatherName") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.FatherName = personalInfoData.Attribute("FatherName").Value;
                            if (personalInfoData.Attribute("BloodGroup") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.BloodGroup = personalInfoData.Attribute("BloodGroup").Value;
                            if (personalInfoData.Attribute("DrivingLicenseNo") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.DrivingLicenseNo = personalInfoData.Attribute("DrivingLicenseNo").Value;
                            if (personalInfoData.Attribute("MartialStatus") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.MartialStatus = personalInfoData.Attribute("MartialStatus").Value;
                            if (personalInfoData.Attribute("Nationality") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.Nationality = personalInfoData.Attribute("Nationality").Value;

                            // PaymentAccountId is converted to Int32 and resolved through the view
                            // model, and the result is stored on EmployeeMstData.EmployeeType
                            // rather than on the personal-info object.
                            if (personalInfoData.Attribute("PaymentAccountId") != null)
                                tvi.EmployeeMstData.EmployeeType = _viewModel.GetBasisBasedOnId(Convert.ToInt32(personalInfoData.Attribute("PaymentAccountId").Value));
                            if (personalInfoData.Attribute("ESINumber") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.ESINumber = personalInfoData.Attribute("ESINumber").Value;
                            if (personalInfoData.Attribute("PAN") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.PAN = personalInfoData.Attribute("PAN").Value;
                            if (personalInfoData.Attribute("Weight") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.Weight = Convert.ToDecimal(personalInfoData.Attribute("Weight").Value);
                            if (personalInfoData.Attribute("Height") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.Height = Convert.ToDecimal(personalInfoData.Attribute("Height").Value);
                            // GenderId is passed to the lookup as raw text, whereas the other
                            // lookup ids in this method are converted to Int64 first.
                            if (personalInfoData.Attribute("GenderId") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.Gender = lh.GetCommonMstData(personalInfoData.Attribute("GenderId").Value);
                            if (personalInfoData.Attribute("AccountNo") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.AccountNo = personalInfoData.Attribute("AccountNo").Value;
                            if (personalInfoData.Attribute("Spouse") != null)
                                tvi.EmployeeMstData.EmpPermanentAddressData.Email = personalInfoData.Attribute("Spouse").Value;
                            if (personalInfoData.Attribute("PFNumber") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.MobileNo = personalInfoData.Attribute("PFNumber").Value;

                            break;
                        case "PermanentAddressData":
                            var permanentAddressData=ele;
                            
                            if (permanentAddressData.Attribute("Address1") != null)
                                tvi.EmployeeMstData.EmpPermanentAddressData.Address1 = permanentAddressData.Attribute("Address1").Value;
                            if (permanentAddressData.Attribute("Address2") != null)
                                tvi.EmployeeMstData.EmpPermanentAddressData.Address2 = permanentAddressData.Attribute("Address2").Value;
                            if (permanentAddressData.Attribute("City") != null)
                                tvi.EmployeeMstData.EmpPermanentAddressData.City = permanentAddressData.Attribute("City").Value;
                            if (permanentAddressData.Attribute("State") != null)
                                tvi.EmployeeMstData.EmpPermanentAddressData.State = permanentAddressData.Attribute("State").Value;
                            if (permanentAddressData.Attribute("Country") != null)
                                tvi.EmployeeMstData.EmpPermanentAddressData.Country = permanentAddressData.Attribute("Country").Value;
                            if (permanentAddressData.Attribute("PIN") != null)
                                tvi.EmployeeMstData.EmpPermanentAddressData.PostCode = permanentAddressData.Attribute("PIN").Value;
                            if (permanentAddressData.Attribute("Phone") != null)
                                tvi.EmployeeMstData.EmpPermanentAddressData.Phone = permanentAddressData.Attribute("Phone").Value;

                            break;
                        // Only MobileNo is read from this section, and it goes into the
                        // personal-info object. Because the PersonalInfoData branch also sets
                        // MobileNo, whichever of the two sections comes later in the XML decides
                        // the final value.
                        case "CorrespondanceAddressData":
                            var correspondanceAddressData = ele;

                            if (correspondanceAddressData.Attribute("MobileNo") != null)
                                tvi.EmployeeMstData.EmpPersonalInfoData.MobileNo=correspondanceAddressData.Attribute("MobileNo").Value;

                            break;
                        case "PayStructureSummaryData":
                            break;
                        // Registration fields are copied one-to-one as strings, so no attribute
                        // here can cause a parse failure and absent ones stay unset.
                        case "RegistrationInfoData":

                            var registrationData = ele;

                            if (registrationData.Attribute("PAN") != null)
                                tvi.EmployeeMstData.EmpRegistrationInfoData.PAN = registrationData.Attribute("PAN").Value;
                            if (registrationData.Attribute("TIN") != null)
                                tvi.EmployeeMstData.EmpRegistrationInfoData.TIN = registrationData.Attribute("TIN").Value;
                            if (registrationData.Attribute("GST") != null)
                                tvi.EmployeeMstData.EmpRegistrationInfoData.GST = registrationData.Attribute("GST").Value;
                            if (registrationData.Attribute("CST") != null)
                                tvi.EmployeeMstData.EmpRegistrationInfoData.CST = registrationData.Attribute("CST").Value;
                            if (registrationData.Attribute("LicenceNo") != null)
                                tvi.EmployeeMstData.EmpRegistrationInfoData.LicenceNo=registrationData.Attribute("LicenceNo").Value;
                            if (registrationData.Attribute("CENo") != null)
                                tvi.EmployeeMstData.EmpRegistrationInfoData.CENo=registrationData.Attribute("CENo").Value;
                            if (registrationData.Attribute("CEDivision") != null)
                                tvi.EmployeeMstData.EmpRegistrationInfoData.CEDivision=registrationData.Attribute("CEDivision").Value;

                            break;
                    }
                }
            }
            return tvi;
        }
        /// <summary>
        /// Appends one education row per child element to the view model's shared _employeeMstData,
        /// using the same optional-attribute reads as the EducationalInfo case above. Nothing is
        /// cleared first, so calling this twice with the same element leaves every row in the list
        /// twice.
        /// </summary>
        void GetEducationalInfoDataList(XElement dataXEle)
        {
            foreach (XElement XEle in dataXEle.Elements())
            {

                EmployeeEducationalInfoData edInfoData = new EmployeeEducationalInfoData();
                if (XEle.Attribute("Qualification") != null)
                    edInfoData.Qualification = XEle.Attribute("Qualification").Value;
                if (XEle.Attribute("University") != null)
                    edInfoData.University = XEle.Attribute("University").Value;
                if (XEle.Attribute("PassingYear") != null)
                    edInfoData.PassingYear = Convert.ToInt32(XEle.Attribute("PassingYear").Value);
                if (XEle.Attribute("Percentage") != null)
                    edInfoData.Percentage = Convert.ToDecimal(XEle.Attribute("Percentage").Value);
                if (XEle.Attribute("Specialisation") != null)
                    edInfoData.Specialisation = XEle.Attribute("Specialisation").Value;

                _viewModel._employeeMstData.EmpEducationalInfoDataSource.Add(edInfoData);

            }
        }

        /// <summary>
        /// Appends shift rows to the shared _employeeMstData, but without the null checks used in
        /// the tree-item version. Every child must carry both FinanceAccountId and FinanceDate, or
        /// the Value access throws partway through and leaves the rows added so far in place.
        /// </summary>
        void GetShiftsInfoDataList(XElement dataXEle)
        {
            foreach (XElement XEle in dataXEle.Elements())
            {
                EmployeeEducationalInfoData edInfoData = new EmployeeEducationalInfoData();

                edInfoData.Shifts = lh.GetCommonMstData(Convert.ToInt64(XEle.Attribute("FinanceAccountId").Value));
                edInfoData.EffectiveFrom = Convert.ToDateTime(XEle.Attribute("FinanceDate").Value);
                _viewModel._employeeMstData.EmpShiftsInfoDataSource.Add(edInfoData);
            }
        }

        /// <summary>
        /// Returns a new collection with one default EmployeeFamilyInfoData per child element. An
        /// element with no children gives an empty collection, not null.
        /// </summary>
        ObservableCollection<EmployeeFamilyInfoData> GetFamilyInfoDataList(XElement dataXEle)
        {
            ObservableCollection<EmployeeFamilyInfoData> empFamilyInfoDataSource = new ObservableCollection<EmployeeFamilyInfoData>();
            foreach (XElement XEle in dataXEle.Elements())
            {
                EmployeeFamilyInfoData famInfoData = new EmployeeFamilyInfoData();
                empFamilyInfoDataSource.Add(famInfoData);
            }
            return empFamilyInfoDataSource;
        }

        /// <summary>
        /// Returns a new collection with one default EmployeeExperienceInfoData per child element,
        /// and an empty collection when there are no children.
        /// </summary>
        ObservableCollection<EmployeeExperienceInfoData> GetExperienceInfoDataList(XElement dataXEle)
        {
            ObservableCollection<EmployeeExperienceInfoData> employeeExperienceInfoDataSource = new ObservableCollection<EmployeeExperienceInfoData>();
            foreach (XElement XEle in dataXEle.Elements())
            {
                EmployeeExperienceInfoData expInfoData = new EmployeeExperienceInfoData();
                employeeExperienceInfoDataSource.Add(expInfoData);
            }
            return employeeExperienceInfoDataSource;
        }
        #endregion

        #region Implementation of Interfaces

        #region IMaster Implementation

        #region Save

        /// <summary>
        /// Function used to save Master record in database
        /// </summary>
        /// <return>Function returns integer</return>
        public int SaveMaster()
        {
            // Validation gates both paths, so when EnteredDataIsValid returns false neither the
            // insert nor the update routine runs.
            if (EnteredDataIsValid())
            {

                // editMode chooses the path: false means the record is new and goes through the
                // insert routine, while any other value sends it to the update routine.
                if (editMode == false)
                {
                    SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    editMode = true;
                    UpdateProcessForTheEditedMst();
                }

            }
            // The method returns 1 on every path, including when validation fails.
            return 1;
        }



        #endregion 
        #endregion
        #endregion

    }
}
