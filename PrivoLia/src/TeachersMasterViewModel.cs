using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// The teachers master's data and save record, written from TeachersMaster's calls in the
    /// way StudentViewModel serves the student master. The save record holds the sections the
    /// screen reads back into its tree (TeachersGeneralInfo, TeachersAddress, BankInfo,
    /// TeachersQualification, TeachersExperience, RequiredDocuments, Photo, Signature, Classes,
    /// Subjects). Each grid collection keeps one blank trailing row, which is never saved.
    /// </summary>
    public class TeachersMasterViewModel
    {
        public LocalTeachersData _teachersMstData;
        ListHelper lh;

        public List<MstType> GroupList;
        public List<CommonMstData> GenderList;
        public List<CommonMstData> CasteList;
        public List<CommonMstData> AcademicYearList;
        public List<CommonMstData> DocumentsList;

        public TeachersMasterViewModel()
        {
            GroupList = new List<MstType>();
            lh = new ListHelper();
            _teachersMstData = new LocalTeachersData();
            AddBlankRows();
        }

        private void AddBlankRows()
        {
            _teachersMstData.TeachersQualificationDataSource.Add(new TeachersMasterQualificationData());
            _teachersMstData.TeachersExperienceDataSource.Add(new TeachersMasterExperienceData());
            _teachersMstData.TeachersDocumentsDataSource.Add(new StudentAdmissionRequiredDocumentsBodyData());
            _teachersMstData.ClassesDataSource.Add(new PreviousEducationInfoData());
            _teachersMstData.SubjectsDataSource.Add(new SubjectData());
        }

        public void ClearingValues()
        {
            _teachersMstData.BaseData.Name = string.Empty;
            _teachersMstData.BaseData.Code = string.Empty;
            _teachersMstData.BaseData.Description = string.Empty;
            _teachersMstData.ImagePath = string.Empty;
            _teachersMstData.SignaturePath = string.Empty;
            StudentGeneralInfoData gen = _teachersMstData.TeacherGenInfo;
            gen.DOB = DateTime.Now;
            gen.DOJ = DateTime.Now;
            gen.Age = 0;
            gen.Height = 0;
            gen.Weight = 0;
            gen.Father = gen.Guardian = gen.Mother = gen.Profession = gen.BloodGroup = string.Empty;
            gen.IdentityMark1 = gen.IdentityMark2 = gen.Document1 = gen.Document2 = string.Empty;
            gen.MotherTongue = gen.Sibblings = gen.Nationality = string.Empty;
            gen.Address1 = gen.Address2 = gen.Address3 = gen.City = gen.State = gen.Country = string.Empty;
            gen.PIN = gen.MobileNo = gen.Email = string.Empty;
            _teachersMstData.BankDetails.BankName = string.Empty;
            _teachersMstData.BankDetails.AccountNo = string.Empty;
            _teachersMstData.BankDetails.BankBranch = string.Empty;
            _teachersMstData.BankDetails.IFSCCode = string.Empty;
            _teachersMstData.TeachersQualificationDataSource.Clear();
            _teachersMstData.TeachersExperienceDataSource.Clear();
            _teachersMstData.TeachersDocumentsDataSource.Clear();
            _teachersMstData.ClassesDataSource.Clear();
            _teachersMstData.SubjectsDataSource.Clear();
            AddBlankRows();
        }

        /// <summary>
        /// A "Mst" root holding the teacher's master element; general info and address go in only
        /// when teacherInfoIsValid.
        /// </summary>
        public XElement TeachersMstXElementData(bool teacherInfoIsValid)
        {
            XElement includeXELE = new XElement("Mst");
            XElement teacherXELE = lh.GetMasterDataXElement(_teachersMstData.BaseData);
            if (teacherInfoIsValid)
            {
                teacherXELE.Add(GetTeacherGeneralInfoDataXEle());
                teacherXELE.Add(GetTeacherAddressDataXEle());
            }
            teacherXELE.Add(new XElement("BankInfo", new XElement("BankInfoData", RowAttributes(1)
                , new XAttribute("BankName", _teachersMstData.BankDetails.BankName)
                , new XAttribute("AccountNo", _teachersMstData.BankDetails.AccountNo)
                , new XAttribute("Branch", _teachersMstData.BankDetails.BankBranch)
                , new XAttribute("IFSCCode", _teachersMstData.BankDetails.IFSCCode))));

            XElement qualificationXELE = new XElement("TeachersQualification");
            int rowNo = 0;
            foreach (TeachersMasterQualificationData data in _teachersMstData.TeachersQualificationDataSource)
            {
                if (++rowNo < _teachersMstData.TeachersQualificationDataSource.Count)
                    qualificationXELE.Add(new XElement("TeachersQualificationData", RowAttributes(rowNo)
                        , new XAttribute("Qualification", data.Qualification)
                        , new XAttribute("Institute", data.Institute)
                        , new XAttribute("University", data.University)
                        , new XAttribute("AcademicYearId", data.AcademicYear.Id)
                        , new XAttribute("Marks", data.Marks)));
            }
            teacherXELE.Add(qualificationXELE);

            XElement experienceXELE = new XElement("TeachersExperience");
            rowNo = 0;
            foreach (TeachersMasterExperienceData data in _teachersMstData.TeachersExperienceDataSource)
            {
                if (++rowNo < _teachersMstData.TeachersExperienceDataSource.Count)
                    experienceXELE.Add(new XElement("TeachersExperienceData", RowAttributes(rowNo)
                        , new XAttribute("WorkedAt", data.WorkedAt)
                        , new XAttribute("Designation", data.Designation)
                        , new XAttribute("Experience", data.Experience)));
            }
            teacherXELE.Add(experienceXELE);

            XElement documentsXELE = new XElement("RequiredDocuments");
            rowNo = 0;
            foreach (StudentAdmissionRequiredDocumentsBodyData data in _teachersMstData.TeachersDocumentsDataSource)
            {
                if (++rowNo < _teachersMstData.TeachersDocumentsDataSource.Count)
                    documentsXELE.Add(new XElement("RequiredDocumentsData", RowAttributes(rowNo)
                        , new XAttribute("DocumentTypeId", data.DocumentType.Id)
                        , new XAttribute("Details", data.ImagePath)));
            }
            teacherXELE.Add(documentsXELE);

            // Photo and signature paths are saved relative to the program folder; the screen makes
            // them absolute again when it reads them.
            string curDir = AppDomain.CurrentDomain.BaseDirectory;
            if (!string.IsNullOrEmpty(_teachersMstData.ImagePath))
                teacherXELE.Add(new XElement("Photo", new XElement("PhotoData", RowAttributes(1)
                    , new XAttribute("PhotoPath", _teachersMstData.ImagePath.Remove(0, curDir.Length))
                    , new XAttribute("Photo", ""))));
            if (!string.IsNullOrEmpty(_teachersMstData.SignaturePath))
                teacherXELE.Add(new XElement("Signature", new XElement("SignatureData", RowAttributes(1)
                    , new XAttribute("SignaturePath", _teachersMstData.SignaturePath.Remove(0, curDir.Length))
                    , new XAttribute("Signature", ""))));

            XElement classesXELE = new XElement("Classes");
            rowNo = 0;
            foreach (PreviousEducationInfoData data in _teachersMstData.ClassesDataSource)
            {
                if (++rowNo < _teachersMstData.ClassesDataSource.Count)
                    classesXELE.Add(new XElement("ClassesData", RowAttributes(rowNo)
                        , new XAttribute("StateId", data.Class.Id)));
            }
            teacherXELE.Add(classesXELE);

            XElement subjectsXELE = new XElement("Subjects");
            rowNo = 0;
            foreach (SubjectData data in _teachersMstData.SubjectsDataSource)
            {
                if (++rowNo < _teachersMstData.SubjectsDataSource.Count)
                    subjectsXELE.Add(new XElement("SubjectsData", RowAttributes(rowNo)
                        , new XAttribute("SubjectId", data.Subject.Id)
                        , new XAttribute("Description", data.Description)));
            }
            teacherXELE.Add(subjectsXELE);

            includeXELE.Add(teacherXELE);
            return includeXELE;
        }

        private object[] RowAttributes(int rowNo)
        {
            return new object[] { new XAttribute("MenuItemId", _teachersMstData.BaseData.TypeId)
                , new XAttribute("TransId", _teachersMstData.BaseData.TypeId)
                , new XAttribute("MstId", _teachersMstData.BaseData.Id)
                , new XAttribute("RNo", rowNo) };
        }

        private XElement GetTeacherGeneralInfoDataXEle()
        {
            StudentGeneralInfoData gen = _teachersMstData.TeacherGenInfo;
            return new XElement("TeachersGeneralInfo", new XElement("TeachersGeneralInfoData", RowAttributes(1)
                , new XAttribute("DOB", gen.DOBAsString)
                , new XAttribute("Age", gen.Age)
                , new XAttribute("Gender", gen.Gender.Id)
                , new XAttribute("Father", gen.Father)
                , new XAttribute("Guardian", gen.Guardian)
                , new XAttribute("Mother", gen.Mother)
                , new XAttribute("Profession", gen.Profession)
                , new XAttribute("BloodGroup", gen.BloodGroup)
                , new XAttribute("IdentityMark1", gen.IdentityMark1)
                , new XAttribute("IdentityMark2", gen.IdentityMark2)
                , new XAttribute("Document1", gen.Document1)
                , new XAttribute("Document2", gen.Document2)
                , new XAttribute("Height", gen.Height)
                , new XAttribute("Weight", gen.Weight)
                , new XAttribute("MotherTongue", gen.MotherTongue)
                , new XAttribute("Sibblings", gen.Sibblings)
                , new XAttribute("Nationality", gen.Nationality)
                , new XAttribute("Caste", gen.Caste.Id)));
        }

        /// <summary>The date of joining goes in the OfficeNo attribute, where the screen reads it.</summary>
        private XElement GetTeacherAddressDataXEle()
        {
            StudentGeneralInfoData gen = _teachersMstData.TeacherGenInfo;
            return new XElement("TeachersAddress", new XElement("TeachersAddressData", RowAttributes(1)
                , new XAttribute("OfficeNo", gen.DOJ.ToString("yyyy-MM-dd"))
                , new XAttribute("Address1", gen.Address1)
                , new XAttribute("Address2", gen.Address2)
                , new XAttribute("Address3", gen.Address3)
                , new XAttribute("City", gen.City)
                , new XAttribute("State", gen.State)
                , new XAttribute("Country", gen.Country)
                , new XAttribute("PIN", gen.PIN)
                , new XAttribute("MobileNo", gen.MobileNo)
                , new XAttribute("Email", gen.Email)));
        }

        /// <summary>A copy of the entered general info and address, for the tree item.</summary>
        public StudentGeneralInfoData GetStudentGeneralInfoAndAddressData()
        {
            StudentGeneralInfoData gen = _teachersMstData.TeacherGenInfo;
            return new StudentGeneralInfoData
            {
                DOB = gen.DOB, DOJ = gen.DOJ, Age = gen.Age, Gender = gen.Gender, Caste = gen.Caste,
                Height = gen.Height, Weight = gen.Weight, Father = gen.Father, Guardian = gen.Guardian,
                Mother = gen.Mother, Profession = gen.Profession, BloodGroup = gen.BloodGroup,
                IdentityMark1 = gen.IdentityMark1, IdentityMark2 = gen.IdentityMark2,
                Document1 = gen.Document1, Document2 = gen.Document2, MotherTongue = gen.MotherTongue,
                Sibblings = gen.Sibblings, Nationality = gen.Nationality, Address1 = gen.Address1,
                Address2 = gen.Address2, Address3 = gen.Address3, City = gen.City, State = gen.State,
                Country = gen.Country, PIN = gen.PIN, MobileNo = gen.MobileNo, Email = gen.Email
            };
        }

        /// <summary>The same test as the student master's (StudentViewModel.EnteredStudentDataIsValid).</summary>
        public bool EnteredStudentDataIsValid()
        {
            StudentGeneralInfoData gen = _teachersMstData.TeacherGenInfo;
            return (!(string.IsNullOrEmpty(gen.Address1) && string.IsNullOrEmpty(gen.Address2) && gen.Age <= 0
                && string.IsNullOrEmpty(gen.BloodGroup) && gen.Caste.Id <= 0 && string.IsNullOrEmpty(gen.City)
                && string.IsNullOrEmpty(gen.Country) && string.IsNullOrEmpty(gen.Document1)
                && string.IsNullOrEmpty(gen.Document2) && string.IsNullOrEmpty(gen.Father)
                && gen.Gender.Id <= 0 && string.IsNullOrEmpty(gen.Mother))
                || !string.IsNullOrEmpty(gen.MobileNo));
        }

        public BankDetailsData GetBankDetailsData()
        {
            BankDetailsData retVal = new BankDetailsData();
            retVal.BankName = _teachersMstData.BankDetails.BankName;
            retVal.AccountNo = _teachersMstData.BankDetails.AccountNo;
            retVal.BankBranch = _teachersMstData.BankDetails.BankBranch;
            retVal.IFSCCode = _teachersMstData.BankDetails.IFSCCode;
            return retVal;
        }

        public bool EnteredBanktDataIsValid()
        {
            return !string.IsNullOrEmpty(_teachersMstData.BankDetails.AccountNo)
                && !string.IsNullOrEmpty(_teachersMstData.BankDetails.BankBranch)
                && !string.IsNullOrEmpty(_teachersMstData.BankDetails.IFSCCode);
        }
    }
}
