/*
 * Holds the rows of a teacher import in five bindable collections: master, general info (which
 * also carries the address), qualification, experience and bank details. It turns those rows into
 * one XML tree. The constructor seeds each collection with one blank row and loads the lookup
 * lists. GetImportingStudentsData then calls the six converters in a fixed order, and each
 * converter walks its collection but leaves out the last row. ClearingValues returns the
 * collections to the one-blank-row state, so the grids can be filled and exported again. Master
 * Ids are numbered from the MstId of the master row the constructor created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using BrivaVio;
using TalleTor;
using TalleTor.LandevelEnums;

namespace PrivoLia.ImportModel
{
    public class ImportTeachersViewModel
    {
        /// <summary>
        /// Both values come from enum members in the constructor. _menuItemId is written as
        /// MenuItemId on every detail row. _masterTypeId is written as TransId on detail rows and
        /// as TypeId on master rows.
        /// </summary>
        int _menuItemId;
        int _masterTypeId;

        /// <summary>
        /// This is the master row created by the constructor, and it supplies the starting MstId
        /// for GetMstXElement_ImportingDataGrid. ClearingValues puts a new object into the
        /// collection but leaves this field pointing at the earlier one.
        /// </summary>
        public ImportTeacherMstData _baseMstData;
        ImportStudentsGeneralInfoData _studentsGeneralInfoData;
        ImportTeachersQualificationData _previousEducationInfoData;
        ImportTeachersExperienceData _otherActivitiesData;
        ImportStudentBankDetailsData _bankDetailsData;


        /// <summary>
        /// These collections are bound to grids. Every export method treats the last item of each
        /// as the blank entry row and leaves it out, so a collection that holds only its seed row
        /// exports an empty parent element.
        /// </summary>
        public ObservableCollection<ImportTeacherMstData> _baseMstDataSource;
        public ObservableCollection<ImportStudentsGeneralInfoData> _studentsGeneralInfoDataSource;
        public ObservableCollection<ImportTeachersQualificationData> _previousEducationInfoDataSource;
        public ObservableCollection<ImportTeachersExperienceData> _otherActivitiesDataSource;
        public ObservableCollection<ImportStudentBankDetailsData> _bankDetailsDataSource;

        /// <summary>
        /// GetComboBoxesList fills these lookup lists once, in the constructor; nothing in this
        /// class reloads them.
        /// </summary>
        public List<CommonMstData> _genderList;
        public List<CommonMstData> _classList;
        public List<CommonMstData> _academicYearList;
        public List<CommonMstData> _casteList;
        public List<CommonMstData> _sectionList;
        public List<MstType> GroupList { get; set; }

        public ImportTeachersViewModel()
        {
            // Convert.ToInt32 on an enum member gives its underlying number.
            _menuItemId = Convert.ToInt32(MenuItemId.TeacherMstAdd);
            _masterTypeId = Convert.ToInt32(MstTypeId.Teacher);

            _baseMstData = new ImportTeacherMstData();
            _studentsGeneralInfoData = new ImportStudentsGeneralInfoData();
            _previousEducationInfoData = new ImportTeachersQualificationData();
            _otherActivitiesData = new ImportTeachersExperienceData();
            _bankDetailsData = new ImportStudentBankDetailsData();

            // Adding the seed objects makes each collection start with exactly one row, and the
            // export loops treat that row as the trailing entry row.
            _baseMstDataSource = new ObservableCollection<ImportTeacherMstData>();
            _baseMstDataSource.Add(_baseMstData);
            _studentsGeneralInfoDataSource = new ObservableCollection<ImportStudentsGeneralInfoData>();
            _studentsGeneralInfoDataSource.Add(_studentsGeneralInfoData);
            _previousEducationInfoDataSource = new ObservableCollection<ImportTeachersQualificationData>();
            _previousEducationInfoDataSource.Add(_previousEducationInfoData);
            _otherActivitiesDataSource = new ObservableCollection<ImportTeachersExperienceData>();
            _otherActivitiesDataSource.Add(_otherActivitiesData);
            _bankDetailsDataSource = new ObservableCollection<ImportStudentBankDetailsData>();
            _bankDetailsDataSource.Add(_bankDetailsData);

            GetComboBoxesList();
        }
        /// <summary>
        /// Fills the five CommonMstData lookups with one ListHelper call per master type id.
        /// GroupList is not set here.
        /// </summary>
        private void GetComboBoxesList()
        {
            ListHelper _helper = new ListHelper();
            _classList = _helper.GetCommonMstDataList(MstTypeId.ClassName);
            _academicYearList = _helper.GetCommonMstDataList(MstTypeId.AcademicYear);
            _genderList = _helper.GetCommonMstDataList(MstTypeId.Gender);
            _casteList = _helper.GetCommonMstDataList(MstTypeId.Caste);
            _sectionList = _helper.GetCommonMstDataList(MstTypeId.SectionName);
        }

        #region "Student System Xml"
        /// <summary>
        /// The children always come in this order: Teacher, TeacherGeneralInfo, TeacherAddress,
        /// Qualification, Experience, BankInfo. Each child is present even when its collection
        /// holds only the blank row, in which case it has no data rows.
        /// </summary>
        public XElement GetImportingStudentsData()
        {
            XElement mainNode = new XElement("ImportTeachers");
                XElement mstNode = GetMstXElement_ImportingDataGrid();

                XElement studentGeneralInfoDataNode = GetStudentGeneralInfoXElementFromDataGrid();

                XElement studentAddressDataNode = GetStudentAddressXElementFromDataGrid();

                XElement previousEducationInfoNode = GetPreviousEducationDataXEle();

                XElement otherActivitiesNode = GetOtherActivitiesDataXEle();

                XElement bankDetailsInfoNode = GetBankDetailsDataXEle();

                mainNode.Add(mstNode, studentGeneralInfoDataNode, studentAddressDataNode, previousEducationInfoNode, otherActivitiesNode, bankDetailsInfoNode);
            return mainNode;
        }

        public XElement GetMstXElement_ImportingDataGrid()
        {
            XElement listOfMstDataXEle = new XElement("Teacher");
            int sno = 0;
            // Ids are assigned one after another starting from the seed row's MstId. With MstId
            // 100 and three grid rows, the first two rows get Ids 100 and 101, and the third (the
            // entry row) is skipped.
            long mstId = _baseMstData.MstId;
            foreach (ImportTeacherMstData item in _baseMstDataSource)
            {
                sno++;
                // sno counts from 1, so this test is false only for the final row. With Count 1,
                // nothing is written.
                if (sno < _baseMstDataSource.Count)
                {
                    CommonMstData masterAccountingGroupPostingData = new CommonMstData();
                    masterAccountingGroupPostingData.Id = mstId++;
                    masterAccountingGroupPostingData.Name = item.Teacher;
                    masterAccountingGroupPostingData.TypeId = _masterTypeId;
                    // Every exported row must have Group set; a null Group throws
                    // NullReferenceException here.
                    masterAccountingGroupPostingData.ParentId = item.Group.Id;
                    masterAccountingGroupPostingData.Code = item.Code;
                    masterAccountingGroupPostingData.Description = item.Description;

                    // The XML for each master row comes from ListHelper.GetMasterDataXElement, not
                    // from attributes built in this method.
                    XElement masterAccountingGroupPostingDataXe = (new ListHelper()).GetMasterDataXElement(masterAccountingGroupPostingData);

                    listOfMstDataXEle.Add(masterAccountingGroupPostingDataXe);
                }
            }
            return listOfMstDataXEle;
        }

        public XElement GetStudentGeneralInfoXElementFromDataGrid()
        {
            XElement studentGeneralInfoDataNode = new XElement("TeacherGeneralInfo");
            int sno = 0;
            foreach (ImportStudentsGeneralInfoData item in _studentsGeneralInfoDataSource)
            {
                sno++;
                if (sno < _studentsGeneralInfoDataSource.Count)
                {

                    // The XAttribute constructor throws ArgumentNullException for a null value, so
                    // every string property read here must be non-null on exported rows. Gender
                    // and Caste must also be set, because their Id is read.
                    XElement stuGeneralInfoXE = new XElement("TeacherGeneralInfoData",
                    new XAttribute("DOB", item.DOBAsString),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _masterTypeId),
                    new XAttribute("Teacher", item.Teacher),
                    new XAttribute("Age", item.Age),
                    new XAttribute("Gender", item.Gender.Id),
                    new XAttribute("Father", item.Father),
                    new XAttribute("Guardian", item.Guardian),
                    new XAttribute("Mother", item.Mother),
                    new XAttribute("Profession", item.Profession),
                    new XAttribute("BloodGroup", item.BloodGroup),
                    new XAttribute("IdentityMark1", item.IdentityMark1),
                    new XAttribute("IdentityMark2", item.IdentityMark2),
                    new XAttribute("Document1", item.Document1),
                    new XAttribute("Document2", item.Document2),
                    new XAttribute("Height", item.Height),
                    new XAttribute("Weight", item.Weight),
                    new XAttribute("MotherTongue", item.MotherTongue),
                    new XAttribute("Sibblings", item.Sibblings),
                    new XAttribute("Nationality", item.Nationality),
                    new XAttribute("Caste", item.Caste.Id)
                    );
                    studentGeneralInfoDataNode.Add(stuGeneralInfoXE);
                }
            }
            return studentGeneralInfoDataNode;
        }

        public XElement GetStudentAddressXElementFromDataGrid()
        {
            XElement studentAddressDataNode = new XElement("TeacherAddress");
            int sno = 0;
            // Address rows are read from the general-info collection, so the address section and
            // the general-info section hold the same rows in the same order.
            foreach (ImportStudentsGeneralInfoData item in _studentsGeneralInfoDataSource)
            {
                sno++;
                if (sno < _studentsGeneralInfoDataSource.Count)
                {
                    // ResidenceNo, ContactPerson, AltMobileNo and AltEmail are always written as
                    // empty strings, whatever the row holds.
                    XElement stuAddressXE = new XElement("TeacherAddressData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _masterTypeId),
                    new XAttribute("Teacher", item.Teacher),
                    new XAttribute("Address1", item.Address1),
                    new XAttribute("Address2", item.Address2),
                    new XAttribute("City", item.City),
                    new XAttribute("PIN", item.PIN),
                    new XAttribute("MobileNo", item.MobileNo),
                    new XAttribute("OfficeNo", item.DOJAsString),
                    new XAttribute("ResidenceNo", string.Empty),
                    new XAttribute("ContactPerson", string.Empty),
                    new XAttribute("Email", item.Email),
                    new XAttribute("Address3", item.Address3),
                    new XAttribute("State", item.State),
                    new XAttribute("Country", item.Country),
                    new XAttribute("AltMobileNo", string.Empty),
                    new XAttribute("AltEmail", string.Empty)
                    );
                    studentAddressDataNode.Add(stuAddressXE);

                }
            }

            return studentAddressDataNode;
        }


        public XElement GetPreviousEducationDataXEle()
        {
            XElement previousEducationDataNode = new XElement("Qualification");
            int sno = 0;
            foreach (ImportTeachersQualificationData item in _previousEducationInfoDataSource)
            {
                sno++;
                if (sno < _previousEducationInfoDataSource.Count)
                {
                    // RNo is the row's position in the grid, counting from 1. For example, two
                    // filled rows above a blank third get RNo 1 and 2. AcademicYear must be
                    // non-null, because its Id is read.
                    XElement previousEducationXE = new XElement("QualificationData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _masterTypeId),
                    new XAttribute("RNo", sno),
                    new XAttribute("Teacher", item.Teacher),
                    new XAttribute("Qualification", item.Qualification),
                    new XAttribute("Institute", item.Institute),
                    new XAttribute("University", item.University),
                    new XAttribute("AcademicYearId", item.AcademicYear.Id),
                    new XAttribute("Marks", item.Marks)
                    );
                    previousEducationDataNode.Add(previousEducationXE);
                }
            }
            return previousEducationDataNode;
        }

        public XElement GetOtherActivitiesDataXEle()
        {
            XElement otherActivitiesDataNode = new XElement("Experience");
            int sno = 0;
            foreach (ImportTeachersExperienceData item in _otherActivitiesDataSource)
            {
                sno++;
                if (sno < _otherActivitiesDataSource.Count)
                {
                    // Experience rows get their RNo the same way as qualification rows, but the
                    // two are counted separately.
                    XElement otherActivitiesXE = new XElement("ExperienceData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _masterTypeId),
                    new XAttribute("RNo", sno),
                    new XAttribute("Teacher", item.Teacher),
                    new XAttribute("WorkedAt", item.WorkedAt),
                    new XAttribute("Designation", item.Designation),
                    new XAttribute("Experience", item.Experience)
                    );
                    otherActivitiesDataNode.Add(otherActivitiesXE);
                }
            }
            return otherActivitiesDataNode;
        }

        public XElement GetBankDetailsDataXEle()
        {
            XElement bankDetailsDataNode = new XElement("BankInfo");
            int sno = 0;
            foreach (ImportStudentBankDetailsData item in _bankDetailsDataSource)
            {
                sno++;
                if (sno < _bankDetailsDataSource.Count)
                {
                    // Bank rows carry no RNo. Apart from the shared MenuItemId and TransId, the
                    // teacher name is the only value tying them to the other sections.
                    XElement bankDetailsXE = new XElement("BankInfoData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _masterTypeId),
                    new XAttribute("Teacher", item.Teacher),
                    new XAttribute("BankName", item.BankName),
                    new XAttribute("AccountNo", item.AccountNo),
                    new XAttribute("Branch", item.BankBranch),
                    new XAttribute("IFSCCode", item.IFSCCode)
                    );
                    bankDetailsDataNode.Add(bankDetailsXE);
                }
            }
            return bankDetailsDataNode;
        }

        #endregion

        /// <summary>
        /// Returns all five collections to one new blank row each. Clearing before adding raises
        /// the collections' change notifications, so bound grids empty and then show the fresh row.
        /// The lookup lists and the _baseMstData field are left as they are.
        /// </summary>
        public void ClearingValues()
        {
            _baseMstDataSource.Clear();
            _studentsGeneralInfoDataSource.Clear();
            _previousEducationInfoDataSource.Clear();
            _otherActivitiesDataSource.Clear();
            _bankDetailsDataSource.Clear();

            _baseMstDataSource.Add(new ImportTeacherMstData());
            _studentsGeneralInfoDataSource.Add(new ImportStudentsGeneralInfoData());
            _previousEducationInfoDataSource.Add(new ImportTeachersQualificationData());
            _otherActivitiesDataSource.Add(new ImportTeachersExperienceData());
            _bankDetailsDataSource.Add(new ImportStudentBankDetailsData());

        }
    }
}
