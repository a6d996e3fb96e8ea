/*
 * Holds one student's record for an entry screen, resets it, and turns it into the nested XML
 * handed to persistence or into flat objects for other screens and ID-card printing. All of it
 * reads or writes the single `_studentMstData` instance created in the constructor.
 * `StudentMstXElementData` is the main path: it asks the private and public builders for one child
 * element each and assembles them in a fixed order. The three row lists always end in a blank
 * placeholder that the row serializers leave out. The reset and copy methods work on the same
 * fields, so a value cleared to null must be set again before any serializer reads its Id.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// View model over a single student record; the lookup lists below are filled from outside, and
    /// every builder and copy method reads `_studentMstData` at the moment it is called.
    /// </summary>
    public class StudentViewModel
    {
        /// <summary>
        /// Public, so the UI binds to it and edits it directly; every XML builder and copy method
        /// reads whatever values this object holds when it runs.
        /// </summary>
        public LocalStudentData _studentMstData;
        /// <summary>
        /// Kept only as the first placeholder row added to PreviousEduInfoDataSource; after
        /// ClearingValues the list holds a new object and this field still points at the old one.
        /// </summary>
        PreviousEducationInfoData _previouesEduInfoData;
        OtherActivitiesData _otherActData;
        SubjectData _optionalSubject;
        ListHelper lh;

        #region Constructors
        /// <summary>
        /// Creates the record and seeds each of the three row lists with one empty object, so the
        /// UI starts with a blank editable row; the row serializers skip the last entry, so this
        /// placeholder alone produces empty list elements.
        /// </summary>
        public StudentViewModel()
        {
            // GroupList is created here, while BranchList and CourseList are created at their
            // declarations; the other lookup lists stay null until assigned.
            GroupList = new List<MstType>();
            lh = new ListHelper();

            _studentMstData = new LocalStudentData();
            _previouesEduInfoData = new PreviousEducationInfoData();
            _otherActData = new OtherActivitiesData();
            _optionalSubject = new SubjectData();

            // The order of these three adds matches no dependency; each list just needs its one
            // trailing blank row.
            _studentMstData.PreviousEduInfoDataSource.Add(_previouesEduInfoData);
            _studentMstData.OtherActivitiesDataSource.Add(_otherActData);
            _studentMstData.OptionalSubjectsDataSource.Add(_optionalSubject);
        }
        #endregion

        #region Data access from UI
        /// <summary>
        /// Lookup lists for the entry controls; only BranchList, CourseList and GroupList are
        /// non-null after construction, so code reading the rest must check for null.
        /// </summary>
        public List<CommonMstData> GenderList;
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> CourseList = new List<CommonMstData>();
        public List<CommonMstData> CasteList;
        public List<CommonMstData> ClassList;
        public List<CommonMstData> SectionList;
        public List<CommonMstData> AcademicYearList;
        public List<MstType> GroupList;
        public List<CommonMstData> OptionalSubjectsList;
        #endregion

        #region Clearing Functionality
        /// <summary>
        /// Resets the record for a new entry: base texts, general, bank and current-academic
        /// fields, the three row lists and the web login; manual attendance, Branch, ImagePath and
        /// Course are not touched here.
        /// </summary>
        public void ClearingValues()
        {
            _studentMstData.BaseData.Name = string.Empty;
            _studentMstData.BaseData.Code = string.Empty;
            _studentMstData.BaseData.Description = string.Empty;
            StudentGeneralInfoClearing();
            StudentBankInfoClearing();
            StudentCurrentAcademicInfoClearing();
            // Each list is cleared and then given a fresh blank row, restoring the same
            // single-placeholder state the constructor sets up.
            _studentMstData.PreviousEduInfoDataSource.Clear();
            _studentMstData.PreviousEduInfoDataSource.Add(new PreviousEducationInfoData());
            _studentMstData.OptionalSubjectsDataSource.Clear();
            _studentMstData.OptionalSubjectsDataSource.Add(new SubjectData());
            _studentMstData.OtherActivitiesDataSource.Clear();
            _studentMstData.OtherActivitiesDataSource.Add(new OtherActivitiesData());

            // Web Login Info
            _studentMstData.WebLoginInfoData.LoginName = string.Empty;
            // Both login values are set to empty rather than null, because StudentMstXElementData
            // calls Trim on them and would throw on null.
            _studentMstData.WebLoginInfoData.LoginPassword = string.Empty;
        }

        private void StudentManualAttendanceClearing()
        {
            _studentMstData.ManualAttendanceData.Attendance1 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance2 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance3 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance4 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance5 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance6 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance7 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance8 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance9 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance10 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance11 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance12 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance13 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance14 = string.Empty;
            _studentMstData.ManualAttendanceData.Attendance15 = string.Empty;
        }
        /// <summary>
        /// Resets the general and address fields; strings become empty rather than null, which
        /// keeps the XAttribute calls in the builders from rejecting null values. Gender and Caste
        /// are not reset.
        /// </summary>
        private void StudentGeneralInfoClearing()
        {
            // DOB is reset to the current local time, not to an empty date, so a cleared form
            // still carries today's date.
            _studentMstData.StudentGenInfo.DOB = DateTime.Now;
            _studentMstData.StudentGenInfo.Age = 0;
            _studentMstData.StudentGenInfo.Father = string.Empty;
            _studentMstData.StudentGenInfo.Guardian = string.Empty;
            _studentMstData.StudentGenInfo.Mother = string.Empty;
            _studentMstData.StudentGenInfo.Profession = string.Empty;
            _studentMstData.StudentGenInfo.BloodGroup = string.Empty;
            _studentMstData.StudentGenInfo.IdentityMark1 = string.Empty;
            _studentMstData.StudentGenInfo.IdentityMark2 = string.Empty;
            _studentMstData.StudentGenInfo.Document1 = string.Empty;
            _studentMstData.StudentGenInfo.Document2 = string.Empty;
            _studentMstData.StudentGenInfo.Height = 0;
            _studentMstData.StudentGenInfo.Weight = 0;
            _studentMstData.StudentGenInfo.MotherTongue = string.Empty;
            _studentMstData.StudentGenInfo.Sibblings = string.Empty;
            _studentMstData.StudentGenInfo.Nationality = string.Empty;
            _studentMstData.StudentGenInfo.Address1 = string.Empty;
            _studentMstData.StudentGenInfo.Address2 = string.Empty;
            _studentMstData.StudentGenInfo.Address3 = string.Empty;
            _studentMstData.StudentGenInfo.City = string.Empty;
            _studentMstData.StudentGenInfo.State = string.Empty;
            _studentMstData.StudentGenInfo.Country = string.Empty;
            _studentMstData.StudentGenInfo.PIN = string.Empty;
            _studentMstData.StudentGenInfo.MobileNo = string.Empty;
            _studentMstData.StudentGenInfo.Email = string.Empty;
            _studentMstData.StudentGenInfo.AadharCardNo = string.Empty;
            _studentMstData.StudentGenInfo.CertificateNo = string.Empty;
            _studentMstData.StudentGenInfo.IncomeCertificateNo = string.Empty;
            _studentMstData.StudentGenInfo.PreviousClass = string.Empty;
            _studentMstData.StudentGenInfo.PassedInOneAttempt = string.Empty;
            _studentMstData.StudentGenInfo.NameOfCollege = string.Empty;
            _studentMstData.StudentGenInfo.MartialStatus = string.Empty;
            _studentMstData.StudentGenInfo.AnnualIncome = string.Empty;
            _studentMstData.StudentGenInfo.TestHTNo = string.Empty;
            _studentMstData.StudentGenInfo.MarksinEntranceTest = string.Empty;
            _studentMstData.StudentGenInfo.ExtraActivity = string.Empty;
            _studentMstData.StudentGenInfo.GamesAndSports = string.Empty;
            _studentMstData.StudentGenInfo.SSCHTNo = string.Empty;
            _studentMstData.StudentGenInfo.InterHTNo = string.Empty;
            _studentMstData.StudentGenInfo.QualifyingExam = string.Empty;
            _studentMstData.StudentGenInfo.PreviousGroup = string.Empty;
            _studentMstData.StudentGenInfo.Medium = string.Empty;
            // The numeric fields MarksPercentage and MarksInEnglish go to 0, the same way Age,
            // Height and Weight do above.
            _studentMstData.StudentGenInfo.MarksPercentage = 0;
            _studentMstData.StudentGenInfo.MarksInEnglish = 0;

        }
        /// <summary>
        /// Empties all four bank strings, including BankName, so EnteredBanktDataIsValid reports
        /// false afterwards.
        /// </summary>
        private void StudentBankInfoClearing()
        {
            _studentMstData.BankDetails.BankName = string.Empty;
            _studentMstData.BankDetails.AccountNo = string.Empty;
            _studentMstData.BankDetails.BankBranch = string.Empty;
            _studentMstData.BankDetails.IFSCCode = string.Empty;
        }
        /// <summary>
        /// Resets the current-academic block; DOJ becomes now, the three lookup references become
        /// null, and AdmissionNo and RollNo become empty. Course and RegVNo keep their values.
        /// </summary>
        private void StudentCurrentAcademicInfoClearing()
        {
            _studentMstData.CurrentAcademicInfoData.DOJ = DateTime.Now;
            // After these three nulls, GetCurrentEducationData and the ID-card overload of
            // GeCurrentAcademicDetailsData read `.Id` on them and throw until the UI assigns new
            // values.
            _studentMstData.CurrentAcademicInfoData.AcademicYear = null;
            _studentMstData.CurrentAcademicInfoData.Class = null;
            _studentMstData.CurrentAcademicInfoData.Section = null;
            _studentMstData.CurrentAcademicInfoData.AdmissionNo = string.Empty;
            _studentMstData.CurrentAcademicInfoData.RollNo = string.Empty;
        }
        #endregion 

        #region XElement
        /// <summary>
        /// Builds the full save payload: a Mst root wrapping one student record element, to which
        /// child sections are appended in a fixed order. The two flags come from the caller and
        /// decide whether the address, general and other-info sections and the bank section are
        /// included. Current education, previous education, other activities and subjects are
        /// always added, even when empty.
        /// </summary>
        public XElement StudentMstXElementData(bool preferencesDataIsValid, bool bankInfoIsValid)
        {
            // Outer wrapper; the record element is added to it only at the end, after every child
            // section is attached.
            XElement includeXELE = new XElement("Mst");
            // The record element returned for BaseData is the parent of every section below; they
            // all carry MstId from BaseData.Id.
            XElement studentRecordXELE = lh.GetMasterDataXElement(this._studentMstData.BaseData);

            // The Branch section is written only when a branch is chosen with a positive Id; a
            // null Branch or Id 0 leaves it out, and the null check must come first so `.Id` is
            // not read on null.
            if (this._studentMstData.Branch != null && this._studentMstData.Branch.Id > 0)
            {
                XElement branchXELE = PrepareBranchDataXElement();
                studentRecordXELE.Add(branchXELE);
            }

            // When true, three sections go in together in this order: address, general info, then
            // other info; when false, none of them is written.
            if (preferencesDataIsValid)
            {
                XElement studantAddressXELE = this.GetStudentAddressDataXEle();
                studentRecordXELE.Add(studantAddressXELE);
                XElement stuGenXELE = this.GetStudentGeneralInfoDataXEle();
                studentRecordXELE.Add(stuGenXELE);
                XElement stuOtherXELE = this.GetStudentOtherInfoDataXEle();
                studentRecordXELE.Add(stuOtherXELE);
            }

            // Bank details are included only when the caller says they are valid; bank text is
            // never checked here.
            if (bankInfoIsValid)
            {
                XElement stuBankXELE = this.GetStudentBankInfoDataXEle();
                studentRecordXELE.Add(stuBankXELE);
            }

            // These three are appended unconditionally; GetCurrentEducationData reads
            // AcademicYear, Course, Class and Section Ids, so all four must be non-null at this
            // point.
            XElement currentEduXELE = this.GetCurrentEducationData();
            studentRecordXELE.Add(currentEduXELE);
            XElement otherEduXELE = this.GetPreviousEducationDataXEle();
            studentRecordXELE.Add(otherEduXELE);
            XElement otherActivitiesXELE = this.GetOtherActivitiesDataXEle();
            studentRecordXELE.Add(otherActivitiesXELE);

            // Only ImagePath gates the Photo section; when ImagePath is empty but FatherImagePath
            // is set, no Photo element is written at all.
            if (!string.IsNullOrEmpty(this._studentMstData.ImagePath))
            {
                XElement photoXELE = this.PreparePhotoDataXElement();
                studentRecordXELE.Add(photoXELE);
            }
            // Both login values are trimmed before the test, so whitespace-only entries count as
            // empty and the section is skipped; either value being null throws here.
            if (!string.IsNullOrEmpty(_studentMstData.WebLoginInfoData.LoginName.Trim()) && !string.IsNullOrEmpty(_studentMstData.WebLoginInfoData.LoginPassword.Trim()))
            {
                XElement weLoginInfoXELE = this.PrepareWebLoginInfoDataXElement();
                studentRecordXELE.Add(weLoginInfoXELE);
            }
            // Subjects is always last and always present, possibly with no children.
            XElement subjectXELE = GetSubjectXElementData();
            studentRecordXELE.Add(subjectXELE);
            // The record element is attached only after all its children, so the returned Mst
            // holds exactly one complete student record.
            includeXELE.Add(studentRecordXELE);
            return includeXELE;
        }
        /// <summary>
        /// Wraps the chosen branch as a single BranchData row under a Branch element.
        /// </summary>
        public XElement PrepareBranchDataXElement()
        {
            // MenuItemId and TransId both carry BaseData.TypeId, the branch Id travels in the
            // PayModeId attribute, and AccountId and RNo are fixed at 0 and 1.
            XElement branchDataXELE = new XElement("Branch", new XElement("BranchData"
            , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("MstId", this._studentMstData.BaseData.Id)
            , new XAttribute("PayModeId", this._studentMstData.Branch.Id)
            , new XAttribute("AccountId", 0)
            , new XAttribute("RNo", 1)

            ));
            // Returns the wrapper, not the inner row, so the caller adds the whole Branch section
            // in one step.
            return branchDataXELE;
        }
        /// <summary>
        /// Writes one SubjectsData row per optional subject except the last entry in the list,
        /// which is the blank placeholder row.
        /// </summary>
        private XElement GetSubjectXElementData()
        {
            XElement subject = new XElement("Subjects");
            // With an empty list the element is returned with no children; the count check only
            // skips setting up the loop.
            if (this._studentMstData.OptionalSubjectsDataSource.Count > 0)
            {
                // rowNo is counted before each test, so rows are numbered from 1 in list order and
                // RNo matches the position.
                int rowNo = 0;
                foreach (SubjectData data in this._studentMstData.OptionalSubjectsDataSource)
                {
                    rowNo += 1;
                    // Example with three entries: rowNo 1 and 2 pass (1<3, 2<3) and are written
                    // with RNo 1 and 2; rowNo 3 fails 3<3, so the third entry is left out.
                    if (rowNo < this._studentMstData.OptionalSubjectsDataSource.Count)
                    {
                        XElement otherAct = new XElement("SubjectsData"
                        , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
                        , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
                        , new XAttribute("MstId", this._studentMstData.BaseData.Id)
                        , new XAttribute("RNo", rowNo)
                        , new XAttribute("SubjectId", data.Subject.Id)
                        , new XAttribute("Description", data.Description)
                        );
                        subject.Add(otherAct);
                    }
                }
            }

            return subject;
        }
        private XElement MasterXElementData()
        {
            XElement mstData = new XElement("MstData"
                , new XAttribute("MstId", this._studentMstData.BaseData.Id)
                , new XAttribute("Name", this._studentMstData.BaseData.Name.Trim())
                , new XAttribute("TypeId", this._studentMstData.BaseData.TypeId)
                , new XAttribute("ParentId", this._studentMstData.BaseData.ParentId)
                , new XAttribute("Code", this._studentMstData.BaseData.Code.Trim())
                , new XAttribute("Description", this._studentMstData.BaseData.Description.Trim())
                , new XAttribute("Inactive", this._studentMstData.BaseData.Inactive)
                , new XAttribute("GroupId", this._studentMstData.BaseData.GroupId)

            );

            return mstData;
        }
        /// <summary>
        /// Builds the StudentGeneralInfo section from the general fields; Gender and Caste are
        /// written as their Ids, so both must be non-null, and the string fields must be non-null
        /// because XAttribute does not accept a null value.
        /// </summary>
        private XElement GetStudentGeneralInfoDataXEle()
        {
            // DOB is written through DOBAsString rather than the DateTime itself, so its text
            // format is decided by that property.
            XElement stuGenXELE = new XElement("StudentGeneralInfo", new XElement("StudentGeneralInfoData"
            , new XAttribute("DOB", this._studentMstData.StudentGenInfo.DOBAsString)
            , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("MstId", this._studentMstData.BaseData.Id)
            , new XAttribute("Age", this._studentMstData.StudentGenInfo.Age)
            , new XAttribute("Gender", this._studentMstData.StudentGenInfo.Gender.Id)
            , new XAttribute("Father", this._studentMstData.StudentGenInfo.Father)
            , new XAttribute("Guardian", this._studentMstData.StudentGenInfo.Guardian)
            , new XAttribute("Mother", this._studentMstData.StudentGenInfo.Mother)
            , new XAttribute("Profession", this._studentMstData.StudentGenInfo.Profession)
            , new XAttribute("BloodGroup", this._studentMstData.StudentGenInfo.BloodGroup)
            , new XAttribute("IdentityMark1", this._studentMstData.StudentGenInfo.IdentityMark1)
            , new XAttribute("IdentityMark2", this._studentMstData.StudentGenInfo.IdentityMark2)
            , new XAttribute("Document1", this._studentMstData.StudentGenInfo.Document1)
            , new XAttribute("Document2", this._studentMstData.StudentGenInfo.Document2)
            , new XAttribute("Height", this._studentMstData.StudentGenInfo.Height)
            , new XAttribute("Weight", this._studentMstData.StudentGenInfo.Weight)
            , new XAttribute("MotherTongue", this._studentMstData.StudentGenInfo.MotherTongue)
            , new XAttribute("Sibblings", this._studentMstData.StudentGenInfo.Sibblings)
            , new XAttribute("Nationality", this._studentMstData.StudentGenInfo.Nationality)
            , new XAttribute("Caste", this._studentMstData.StudentGenInfo.Caste.Id)
            ));

            return stuGenXELE;
        }
        /// <summary>
        /// Packs study and exam fields into a PersonalOtherInfo row whose attribute names do not
        /// match the values they carry. FirstName holds ExtraActivity, LastName GamesAndSports,
        /// FatherName NameOfCollege, BloodGroup PreviousGroup, Spouse QualifyingExam, Nationality
        /// Medium, PFNumber SSCHTNo, ESINumber InterHTNo, PAN TestHTNo, DrivingLicenseNo
        /// MarksinEntranceTest, Weight MarksInEnglish, Height MarksPercentage and AccountNo
        /// AnnualIncome.
        /// </summary>
        public XElement GetStudentOtherInfoDataXEle()
        {
            // The outer element holds exactly one data row, added just before return.
            XElement stuGenDataXELE = new XElement("PersonalOtherInfo");
            // DOB, GenderId and PaymentAccountId are constants here (1800-01-01, 0, 0) and do not
            // reflect the student's own DOB or Gender, which go in the general section instead.
            XElement generalDataXELE = new XElement("PersonalOtherInfoData"
            , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
             , new XAttribute("MstId", this._studentMstData.BaseData.Id)
            , new XAttribute("FirstName", this._studentMstData.StudentGenInfo.ExtraActivity)
            , new XAttribute("LastName", this._studentMstData.StudentGenInfo.GamesAndSports)
            , new XAttribute("DOB", "1800-01-01")
            , new XAttribute("FatherName", this._studentMstData.StudentGenInfo.NameOfCollege)
            , new XAttribute("GenderId", 0)
            , new XAttribute("BloodGroup", this._studentMstData.StudentGenInfo.PreviousGroup)
            , new XAttribute("MartialStatus", this._studentMstData.StudentGenInfo.MartialStatus)
            , new XAttribute("Spouse", this._studentMstData.StudentGenInfo.QualifyingExam)
            , new XAttribute("Nationality", this._studentMstData.StudentGenInfo.Medium)
            , new XAttribute("PFNumber", this._studentMstData.StudentGenInfo.SSCHTNo)
            , new XAttribute("ESINumber", this._studentMstData.StudentGenInfo.InterHTNo)
            , new XAttribute("PAN", this._studentMstData.StudentGenInfo.TestHTNo)
            , new XAttribute("DrivingLicenseNo", this._studentMstData.StudentGenInfo.MarksinEntranceTest)
            , new XAttribute("Weight", this._studentMstData.StudentGenInfo.MarksInEnglish)
            , new XAttribute("Height", this._studentMstData.StudentGenInfo.MarksPercentage)
            , new XAttribute("PaymentAccountId", 0)
            , new XAttribute("AccountNo", this._studentMstData.StudentGenInfo.AnnualIncome)
            );
            stuGenDataXELE.Add(generalDataXELE);
            return stuGenDataXELE;
        }
        /// <summary>
        /// Builds the StudentAddress section; some attributes carry other student fields: OfficeNo
        /// holds AadharCardNo, ResidenceNo CertificateNo, ContactPerson IncomeCertificateNo,
        /// AltMobileNo PreviousClass and AltEmail PassedInOneAttempt.
        /// </summary>
        private XElement GetStudentAddressDataXEle()
        {
            // Every value is written as it is, without trimming, and none may be null for
            // XAttribute to accept it.
            XElement stuAddressXELE = new XElement("StudentAddress", new XElement("StudentAddressData"
            , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
             , new XAttribute("MstId", this._studentMstData.BaseData.Id)
            , new XAttribute("Address1", this._studentMstData.StudentGenInfo.Address1)
            , new XAttribute("Address2", this._studentMstData.StudentGenInfo.Address2)
            , new XAttribute("City", this._studentMstData.StudentGenInfo.City)
            , new XAttribute("PIN", this._studentMstData.StudentGenInfo.PIN)
            , new XAttribute("MobileNo", this._studentMstData.StudentGenInfo.MobileNo)
            , new XAttribute("OfficeNo", this._studentMstData.StudentGenInfo.AadharCardNo)
            , new XAttribute("ResidenceNo", this._studentMstData.StudentGenInfo.CertificateNo)
            , new XAttribute("ContactPerson", this._studentMstData.StudentGenInfo.IncomeCertificateNo)
            , new XAttribute("Email", this._studentMstData.StudentGenInfo.Email)
            , new XAttribute("Address3", this._studentMstData.StudentGenInfo.Address3)
            , new XAttribute("State", this._studentMstData.StudentGenInfo.State)
            , new XAttribute("Country", this._studentMstData.StudentGenInfo.Country)
            , new XAttribute("AltMobileNo", this._studentMstData.StudentGenInfo.PreviousClass)
            , new XAttribute("AltEmail", this._studentMstData.StudentGenInfo.PassedInOneAttempt)
            ));
            return stuAddressXELE;
        }
        /// <summary>
        /// Wraps the four bank strings in one BankInfoData row; StudentMstXElementData adds it only
        /// when its bankInfoIsValid flag is true.
        /// </summary>
        private XElement GetStudentBankInfoDataXEle()
        {
            // BankBranch is written under the attribute name Branch.
            XElement stuBankXELE = new XElement("BankInfo", new XElement("BankInfoData"
            , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
             , new XAttribute("MstId", this._studentMstData.BaseData.Id)
            , new XAttribute("BankName", this._studentMstData.BankDetails.BankName)
            , new XAttribute("AccountNo", this._studentMstData.BankDetails.AccountNo)
            , new XAttribute("Branch", this._studentMstData.BankDetails.BankBranch)
            , new XAttribute("IFSCCode", this._studentMstData.BankDetails.IFSCCode)
            ));
            return stuBankXELE;
        }
        /// <summary>
        /// Writes the current enrolment as a single StudentCurrentEducationInfoData row;
        /// AcademicYear, Course, Class and Section must all be non-null because their Ids are read.
        /// </summary>
        public XElement GetCurrentEducationData()
        {
            XElement currentEduXELE = new XElement("StudentCurrentEducationInfo");
            // There is only ever one current-education row, so RNo is fixed at 1.
            int rowNo = 1;
            // RegVNo is written under the attribute name BranchId, and DOJ uses DOJAsString for
            // its text form.
            XElement curEduInfoXELE = new XElement("StudentCurrentEducationInfoData"
            , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("RNo", rowNo)
            , new XAttribute("MstId", this._studentMstData.BaseData.Id)
            , new XAttribute("DOJ", this._studentMstData.CurrentAcademicInfoData.DOJAsString)
            , new XAttribute("BranchId", this._studentMstData.CurrentAcademicInfoData.RegVNo)
            , new XAttribute("AcademicYearId", this._studentMstData.CurrentAcademicInfoData.AcademicYear.Id)
            , new XAttribute("CourseId", this._studentMstData.CurrentAcademicInfoData.Course.Id)
            , new XAttribute("ClassId", this._studentMstData.CurrentAcademicInfoData.Class.Id)
            , new XAttribute("SectionId", this._studentMstData.CurrentAcademicInfoData.Section.Id)
            , new XAttribute("AdmissionNo", this._studentMstData.CurrentAcademicInfoData.AdmissionNo)
            , new XAttribute("RollNo", this._studentMstData.CurrentAcademicInfoData.RollNo)
            );
            currentEduXELE.Add(curEduInfoXELE);
            return currentEduXELE;
        }
        /// <summary>
        /// Builds a ManualAttendance section with fifteen attendance values; this row identifies
        /// the student through a StudentId attribute, not MstId as the other sections do.
        /// </summary>
        public XElement GetManualAttendanceData()
        {
            XElement manualAttendenceceXELE = new XElement("ManualAttendance");

            // All fifteen values are written as they stand and must be non-null strings.
            XElement manualAttendenceceDataXELE = new XElement("ManualAttendanceData"
            , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("StudentId", this._studentMstData.BaseData.Id)
            , new XAttribute("Attendance1", this._studentMstData.ManualAttendanceData.Attendance1)
            , new XAttribute("Attendance2", this._studentMstData.ManualAttendanceData.Attendance2)
            , new XAttribute("Attendance3", this._studentMstData.ManualAttendanceData.Attendance3)
            , new XAttribute("Attendance4", this._studentMstData.ManualAttendanceData.Attendance4)
            , new XAttribute("Attendance5", this._studentMstData.ManualAttendanceData.Attendance5)
            , new XAttribute("Attendance6", this._studentMstData.ManualAttendanceData.Attendance6)
            , new XAttribute("Attendance7", this._studentMstData.ManualAttendanceData.Attendance7)
            , new XAttribute("Attendance8", this._studentMstData.ManualAttendanceData.Attendance8)
            , new XAttribute("Attendance9", this._studentMstData.ManualAttendanceData.Attendance9)
            , new XAttribute("Attendance10", this._studentMstData.ManualAttendanceData.Attendance10)
            , new XAttribute("Attendance11", this._studentMstData.ManualAttendanceData.Attendance11)
            , new XAttribute("Attendance12", this._studentMstData.ManualAttendanceData.Attendance12)
            , new XAttribute("Attendance13", this._studentMstData.ManualAttendanceData.Attendance13)
            , new XAttribute("Attendance14", this._studentMstData.ManualAttendanceData.Attendance14)
            , new XAttribute("Attendance15", this._studentMstData.ManualAttendanceData.Attendance15)
            );
            manualAttendenceceXELE.Add(manualAttendenceceDataXELE);
            return manualAttendenceceXELE;
        }
        /// <summary>
        /// Writes one PreviousEducationData row per entry except the last one, the blank
        /// placeholder; each row's Class and AcademicYear must be non-null because their Ids are
        /// read.
        /// </summary>
        private XElement GetPreviousEducationDataXEle()
        {
            XElement preEduXELE = new XElement("PreviousEducation");
            if (this._studentMstData.PreviousEduInfoDataSource.Count > 0)
            {
                int rowNo = 0;
                foreach (PreviousEducationInfoData data in this._studentMstData.PreviousEduInfoDataSource)
                {
                    rowNo += 1;
                    // With two entries, rowNo 1 passes (1<2) and is written with RNo 1, while
                    // rowNo 2 fails (2<2), so only the first row is sent.
                    if (rowNo < this._studentMstData.PreviousEduInfoDataSource.Count)
                    {
                        XElement otherAct = new XElement("PreviousEducationData"
                        , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
                        , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
                        , new XAttribute("RNo", rowNo)
                        , new XAttribute("MstId", this._studentMstData.BaseData.Id)
                        , new XAttribute("ClassId", data.Class.Id)
                        , new XAttribute("Institute", data.Institute)
                        , new XAttribute("Board", data.Board)
                        , new XAttribute("AcademicYear", data.AcademicYear.Id)
                        , new XAttribute("Marks", data.Marks)
                        , new XAttribute("Grade", data.Grade)
                         );
                        preEduXELE.Add(otherAct);
                    }
                }
            }

            return preEduXELE;
        }
        /// <summary>
        /// Writes one OtherActivitiesData row per entry except the last, with Info sent under the
        /// attribute name Details.
        /// </summary>
        private XElement GetOtherActivitiesDataXEle()
        {
            XElement otherActXELE = new XElement("OtherActivities");
            if (this._studentMstData.OtherActivitiesDataSource.Count > 0)
            {
                int rowNo = 0;
                foreach (OtherActivitiesData data in this._studentMstData.OtherActivitiesDataSource)
                {
                    rowNo += 1;
                    // Same trailing-row rule as the other lists: with a single placeholder, 1<1 is
                    // false and the section is empty.
                    if (rowNo < this._studentMstData.OtherActivitiesDataSource.Count)
                    {
                        XElement otherAct = new XElement("OtherActivitiesData"
                        , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
                        , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
                        , new XAttribute("RNo", rowNo)
                        , new XAttribute("MstId", this._studentMstData.BaseData.Id)
                        , new XAttribute("Activity", data.Activity)
                        , new XAttribute("Details", data.Info)
                        );
                        otherActXELE.Add(otherAct);
                    }
                }
            }

            return otherActXELE;
        }
        /// <summary>
        /// Builds the Photo section with up to two rows, TransId 1 for the student image and
        /// TransId 2 for the father image, each holding a path relative to the application's base
        /// directory.
        /// </summary>
        private XElement PreparePhotoDataXElement()
        {
            string filepath = string.Empty;
            XElement photoXPHOTU = new XElement("Photo");
            // This repeats the caller's check, so the student row is guarded even if the method is
            // called from elsewhere.
            if (!string.IsNullOrEmpty(_studentMstData.ImagePath))
            {
                string curDir = AppDomain.CurrentDomain.BaseDirectory;
                // Drops as many leading characters as the base directory is long, without checking
                // that the path starts with it. Example: base C:\App\ (7 characters) and path
                // C:\App\Images\s1.jpg give Images\s1.jpg. string.Remove throws when the path is
                // shorter than the base directory.
                filepath = this._studentMstData.ImagePath.Remove(0, curDir.Length);
                XElement photoXELE = new XElement("PhotoData"
               , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
               , new XAttribute("TransId", 1)
               , new XAttribute("MstId", this._studentMstData.BaseData.Id)
               , new XAttribute("PhotoPath", filepath)
               , new XAttribute("Photo", "")
               );
                photoXPHOTU.Add(photoXELE);
            }
            // The father row is built independently of the student row, so the section can hold
            // either row, both, or neither.
            if (!string.IsNullOrEmpty(this._studentMstData.FatherImagePath))
            {
                string curDir = AppDomain.CurrentDomain.BaseDirectory;
                // Same length-based trimming as the student image; FatherImagePath must be at
                // least as long as the base directory.
                filepath = this._studentMstData.FatherImagePath.Remove(0, curDir.Length);
                XElement photoXELE = new XElement("PhotoData"
               , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
               , new XAttribute("TransId", 2)
               , new XAttribute("MstId", this._studentMstData.BaseData.Id)
               , new XAttribute("PhotoPath", filepath)
               , new XAttribute("Photo", "")
               );
                photoXPHOTU.Add(photoXELE);
            }

            // May be returned empty when neither path is set.
            return photoXPHOTU;
        }
        private XElement PrepareSignatureDataXElement()
        {
            string filepath = string.Empty;
            XElement signatureXELE = new XElement("Signature");
            if (!string.IsNullOrEmpty(_studentMstData.SignaturePath))
            {
                string curDir = AppDomain.CurrentDomain.BaseDirectory;
                filepath = this._studentMstData.SignaturePath.Remove(0, curDir.Length);
                XElement sign = new XElement("SignatureData"
               , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
               , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
               , new XAttribute("MstId", this._studentMstData.BaseData.Id)
               , new XAttribute("SignaturePath", filepath)
               , new XAttribute("Signature", "")
               );
                signatureXELE.Add(sign);
            }

            return signatureXELE;
        }
        /// <summary>
        /// Wraps the login name and password in one WebLoginInfoData row; both values are trimmed
        /// and so must be non-null.
        /// </summary>
        public XElement PrepareWebLoginInfoDataXElement()
        {
            // The password goes into the XML as the trimmed plain string held in WebLoginInfoData.
            XElement weLoginInfoDataXELE = new XElement("WebLoginInfo", new XElement("WebLoginInfoData"
            , new XAttribute("MenuItemId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("TransId", this._studentMstData.BaseData.TypeId)
            , new XAttribute("MstId", this._studentMstData.BaseData.Id)
            , new XAttribute("LoginName", this._studentMstData.WebLoginInfoData.LoginName.Trim())
            , new XAttribute("LoginPassword", this._studentMstData.WebLoginInfoData.LoginPassword.Trim())
            ));
            return weLoginInfoDataXELE;
        }
        #endregion XElement

        #region Get StudentGeneralInfo Data
        /// <summary>
        /// Returns a new StudentGeneralInfoData filled field by field from StudentGenInfo; later
        /// edits to `_studentMstData` do not update the string and number fields already copied.
        /// </summary>
        public StudentGeneralInfoData GetStudentGeneralInfoAndAddressData()
        {
            // A new object is built each call, so callers may change its top-level fields without
            // touching the view model's record.
            StudentGeneralInfoData retVal = new StudentGeneralInfoData();
            retVal.DOB = this._studentMstData.StudentGenInfo.DOB;
            retVal.Age = this._studentMstData.StudentGenInfo.Age;
            retVal.Gender = this._studentMstData.StudentGenInfo.Gender;
            retVal.Father = this._studentMstData.StudentGenInfo.Father;
            retVal.Guardian = this._studentMstData.StudentGenInfo.Guardian;
            retVal.Mother = this._studentMstData.StudentGenInfo.Mother;
            retVal.Profession = this._studentMstData.StudentGenInfo.Profession;
            retVal.BloodGroup = this._studentMstData.StudentGenInfo.BloodGroup;
            retVal.IdentityMark1 = this._studentMstData.StudentGenInfo.IdentityMark1;
            retVal.IdentityMark2 = this._studentMstData.StudentGenInfo.IdentityMark2;
            retVal.Document1 = this._studentMstData.StudentGenInfo.Document1;
            retVal.Document2 = this._studentMstData.StudentGenInfo.Document2;
            retVal.Height = this._studentMstData.StudentGenInfo.Height;
            retVal.Weight = this._studentMstData.StudentGenInfo.Weight;
            retVal.MotherTongue = this._studentMstData.StudentGenInfo.MotherTongue;
            retVal.Sibblings = this._studentMstData.StudentGenInfo.Sibblings;
            retVal.Nationality = this._studentMstData.StudentGenInfo.Nationality;
            retVal.Caste = this._studentMstData.StudentGenInfo.Caste;
            retVal.Address1 = this._studentMstData.StudentGenInfo.Address1;
            retVal.Address2 = this._studentMstData.StudentGenInfo.Address2;
            retVal.Address3 = this._studentMstData.StudentGenInfo.Address3;
            retVal.City = this._studentMstData.StudentGenInfo.City;
            retVal.State = this._studentMstData.StudentGenInfo.State;
            retVal.Country = this._studentMstData.StudentGenInfo.Country;
            retVal.PIN = this._studentMstData.StudentGenInfo.PIN;
            retVal.MobileNo = this._studentMstData.StudentGenInfo.MobileNo;
            retVal.Email = this._studentMstData.StudentGenInfo.Email;
            retVal.AadharCardNo = this._studentMstData.StudentGenInfo.AadharCardNo;
            retVal.CertificateNo = this._studentMstData.StudentGenInfo.CertificateNo;
            retVal.IncomeCertificateNo = this._studentMstData.StudentGenInfo.IncomeCertificateNo;
            retVal.PreviousClass = this._studentMstData.StudentGenInfo.PreviousClass;
            retVal.PassedInOneAttempt = this._studentMstData.StudentGenInfo.PassedInOneAttempt;
            retVal.NameOfCollege = this._studentMstData.StudentGenInfo.NameOfCollege;
            retVal.MartialStatus = this._studentMstData.StudentGenInfo.MartialStatus;
            retVal.AnnualIncome = this._studentMstData.StudentGenInfo.AnnualIncome;
            retVal.TestHTNo = this._studentMstData.StudentGenInfo.TestHTNo;
            retVal.MarksinEntranceTest = this._studentMstData.StudentGenInfo.MarksinEntranceTest;
            retVal.ExtraActivity = this._studentMstData.StudentGenInfo.ExtraActivity;
            retVal.GamesAndSports = this._studentMstData.StudentGenInfo.GamesAndSports;
            retVal.SSCHTNo = this._studentMstData.StudentGenInfo.SSCHTNo;
            retVal.InterHTNo = this._studentMstData.StudentGenInfo.InterHTNo;
            retVal.QualifyingExam = this._studentMstData.StudentGenInfo.QualifyingExam;
            retVal.PreviousGroup = this._studentMstData.StudentGenInfo.PreviousGroup;
            retVal.Medium = this._studentMstData.StudentGenInfo.Medium;
            retVal.MarksPercentage = this._studentMstData.StudentGenInfo.MarksPercentage;
            retVal.MarksInEnglish = this._studentMstData.StudentGenInfo.MarksInEnglish;
            return retVal;
        }
        /// <summary>
        /// Fills an ID-card print object with display text; unlike the overload above, Gender and
        /// Caste are turned into names, and dates and age into strings.
        /// </summary>
        public void GetStudentGeneralInfoAndAddressData(EduMgmtIDCARDPrint data)
        {
            // ToShortDateString formats DOB with the current culture, so the printed date follows
            // the machine's regional settings.
            data.DOB = this._studentMstData.StudentGenInfo.DOB.ToShortDateString();
            data.Age = this._studentMstData.StudentGenInfo.Age.ToString();
            // The Gender Id is passed to lh.GetCommonMstData and the Name of the result is
            // printed; Gender must be non-null and the call must return an entry, or this line
            // throws.
            data.Gender = this.lh.GetCommonMstData(this._studentMstData.StudentGenInfo.Gender.Id).Name;
            data.FathersName = this._studentMstData.StudentGenInfo.Father;
            data.Guardian = this._studentMstData.StudentGenInfo.Guardian;
            data.MothersName = this._studentMstData.StudentGenInfo.Mother;
            data.Profession = this._studentMstData.StudentGenInfo.Profession;
            data.BloodGroup = this._studentMstData.StudentGenInfo.BloodGroup;
            data.IdentityMark1 = this._studentMstData.StudentGenInfo.IdentityMark1;
            data.IdentityMark2 = this._studentMstData.StudentGenInfo.IdentityMark2;
            data.Document1 = this._studentMstData.StudentGenInfo.Document1;
            data.Document2 = this._studentMstData.StudentGenInfo.Document2;
            data.Height = this._studentMstData.StudentGenInfo.Height;
            data.Weight = this._studentMstData.StudentGenInfo.Weight;
            data.MotherTongue = this._studentMstData.StudentGenInfo.MotherTongue;
            data.Sibblings = this._studentMstData.StudentGenInfo.Sibblings;
            data.Nationality = this._studentMstData.StudentGenInfo.Nationality;
            // Caste is resolved to a printed name the same way as Gender, with the same need for a
            // non-null Caste and a found entry.
            data.Caste = this.lh.GetCommonMstData(this._studentMstData.StudentGenInfo.Caste.Id).Name;
            data.Address1 = this._studentMstData.StudentGenInfo.Address1;
            data.Address2 = this._studentMstData.StudentGenInfo.Address2;
            data.Address3 = this._studentMstData.StudentGenInfo.Address3;
            data.City = this._studentMstData.StudentGenInfo.City;
            data.State = this._studentMstData.StudentGenInfo.State;
            data.Country = this._studentMstData.StudentGenInfo.Country;
            data.PIN = this._studentMstData.StudentGenInfo.PIN;
            data.Mobile = this._studentMstData.StudentGenInfo.MobileNo;
            data.Email = this._studentMstData.StudentGenInfo.Email;
        }

        /// <summary>
        /// Returns true whenever MobileNo is non-empty. Otherwise it returns true unless every
        /// listed condition holds together. Every listed string is tested for empty.
        /// Gender and Caste must be non-null, because their
        /// Id is read.
        /// </summary>
        public bool EnteredStudentDataIsValid()
        {
            // The inner && chain stops at its first false term. Example: Address1 = "x" makes it
            // false at once, so the method returns true without reading Caste.Id or Gender.Id.
            // Only when Address1 through Mother are all empty or zero, the Ids included, and
            // MobileNo is empty does it return false.
            if (!(string.IsNullOrEmpty(this._studentMstData.StudentGenInfo.Address1)
               && string.IsNullOrEmpty(this._studentMstData.StudentGenInfo.Address2)
           && this._studentMstData.StudentGenInfo.Age <= 0
           && string.IsNullOrEmpty(this._studentMstData.StudentGenInfo.BloodGroup)
                && this._studentMstData.StudentGenInfo.Caste.Id <= 0
           && string.IsNullOrEmpty(this._studentMstData.StudentGenInfo.City)
           && string.IsNullOrEmpty(this._studentMstData.StudentGenInfo.Country)
           && string.IsNullOrEmpty(this._studentMstData.StudentGenInfo.Document1)
           && string.IsNullOrEmpty(this._studentMstData.StudentGenInfo.Document2)
           && string.IsNullOrEmpty(this._studentMstData.StudentGenInfo.Father)
           && this._studentMstData.StudentGenInfo.Gender.Id <= 0
           && string.IsNullOrEmpty(this._studentMstData.StudentGenInfo.Mother))
            || !string.IsNullOrEmpty(this._studentMstData.StudentGenInfo.MobileNo))
            {
                return true;
            }
            return false;
        }
        #endregion Get StudentGeneralInfo Data

        #region Get Bank Data
        /// <summary>
        /// Returns a new BankDetailsData carrying only AccountNo, BankBranch and IFSCCode; BankName
        /// is not set on the result.
        /// </summary>
        public BankDetailsData GetBankDetailsData()
        {
            BankDetailsData retVal = new BankDetailsData();

            // These three fields are the same three that EnteredBanktDataIsValid tests.
            retVal.AccountNo = this._studentMstData.BankDetails.AccountNo;
            retVal.BankBranch = this._studentMstData.BankDetails.BankBranch;
            retVal.IFSCCode = this._studentMstData.BankDetails.IFSCCode;
            return retVal;
        }
        #endregion Get Bank Data

        #region Get CurrentAcademicInfoData Data
        /// <summary>
        /// Returns a new CurrentAcademicInfoData with DOJ, AcademicYear, Class, Section,
        /// AdmissionNo, RollNo and RegVNo; Course is not set on the result.
        /// </summary>
        public CurrentAcademicInfoData GeCurrentAcademicDetailsData()
        {
            CurrentAcademicInfoData retVal = new CurrentAcademicInfoData();

            retVal.DOJ = this._studentMstData.CurrentAcademicInfoData.DOJ;
            retVal.AcademicYear = this._studentMstData.CurrentAcademicInfoData.AcademicYear;
            retVal.Class = this._studentMstData.CurrentAcademicInfoData.Class;
            retVal.Section = this._studentMstData.CurrentAcademicInfoData.Section;
            retVal.AdmissionNo = this._studentMstData.CurrentAcademicInfoData.AdmissionNo;
            retVal.RollNo = this._studentMstData.CurrentAcademicInfoData.RollNo;
            // RegVNo is the value that GetCurrentEducationData writes under BranchId.
            retVal.RegVNo = this._studentMstData.CurrentAcademicInfoData.RegVNo;
            return retVal;
        }
        /// <summary>
        /// Fills the ID-card print object with the joining date and with names for academic year,
        /// class and section.
        /// </summary>
        public void GeCurrentAcademicDetailsData(EduMgmtIDCARDPrint data)
        {
            data.DOJ = this._studentMstData.CurrentAcademicInfoData.DOJ.ToShortDateString();
            // Each of AcademicYear, Class and Section must be non-null, which is not the case
            // right after ClearingValues, and each Id must return an entry whose Name can be read.
            data.AcademicYear = this.lh.GetCommonMstData(this._studentMstData.CurrentAcademicInfoData.AcademicYear.Id).Name;
            data.Class = this.lh.GetCommonMstData(this._studentMstData.CurrentAcademicInfoData.Class.Id).Name;
            data.Section = this.lh.GetCommonMstData(this._studentMstData.CurrentAcademicInfoData.Section.Id).Name;
            data.AdmissionNo = this._studentMstData.CurrentAcademicInfoData.AdmissionNo;
            data.RollNo = this._studentMstData.CurrentAcademicInfoData.RollNo;
        }
        #endregion Get CurrentAcademicInfoData Data

        #region Get ManualAttendanceData Details
        /// <summary>
        /// Returns a new ManualAttendanceData holding the fifteen attendance values as they
        /// currently stand on the record.
        /// </summary>
        public ManualAttendanceData GetManualAttendanceDataAtUpdate()
        {
            ManualAttendanceData retVal = new ManualAttendanceData();
            retVal.Attendance1 = this._studentMstData.ManualAttendanceData.Attendance1;
            retVal.Attendance2 = this._studentMstData.ManualAttendanceData.Attendance2;
            retVal.Attendance3 = this._studentMstData.ManualAttendanceData.Attendance3;
            retVal.Attendance4 = this._studentMstData.ManualAttendanceData.Attendance4;
            retVal.Attendance5 = this._studentMstData.ManualAttendanceData.Attendance5;
            retVal.Attendance6 = this._studentMstData.ManualAttendanceData.Attendance6;
            retVal.Attendance7 = this._studentMstData.ManualAttendanceData.Attendance7;
            retVal.Attendance8 = this._studentMstData.ManualAttendanceData.Attendance8;
            retVal.Attendance9 = this._studentMstData.ManualAttendanceData.Attendance9;
            retVal.Attendance10 = this._studentMstData.ManualAttendanceData.Attendance10;
            retVal.Attendance11 = this._studentMstData.ManualAttendanceData.Attendance11;
            retVal.Attendance12 = this._studentMstData.ManualAttendanceData.Attendance12;
            retVal.Attendance13 = this._studentMstData.ManualAttendanceData.Attendance13;
            retVal.Attendance14 = this._studentMstData.ManualAttendanceData.Attendance14;
            retVal.Attendance15 = this._studentMstData.ManualAttendanceData.Attendance15;
            return retVal;
        }
        #endregion Get ManualAttendanceData Details

        #region Entered Data Is Valid Or Not
        /// <summary>
        /// True only when AccountNo, BankBranch and IFSCCode are all non-empty; BankName is not
        /// checked, and whitespace-only values count as entered.
        /// </summary>
        public bool EnteredBanktDataIsValid()
        {
            // Example: AccountNo "123", BankBranch "", IFSCCode "X1" returns false because one of
            // the three is empty; null is treated the same as empty.
            if (!string.IsNullOrEmpty(this._studentMstData.BankDetails.AccountNo)
          && !string.IsNullOrEmpty(this._studentMstData.BankDetails.BankBranch)
          && !string.IsNullOrEmpty(this._studentMstData.BankDetails.IFSCCode))
            {
                return true;
            }
            return false;
        }
        #endregion Entered Data Is Valid Or Not
    }
}
