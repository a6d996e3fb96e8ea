/*
 * Holds one student master record in memory, resets it to blank values and turns it into an XML
 * tree or into separate section objects. Every method reads or writes the shared _studentMstData.
 * lh supplies the lookup lists and the base master element. The XML builders read .Id from Gender,
 * Country and both mediums of instruction without null checks, so those must hold objects before
 * serializing. ClearingValues keeps that true by assigning new CommonMstData instances instead of
 * null. StudentMstXElementData is the entry point that calls every section builder and returns the
 * combined tree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using BrivaVio;
using TalleTor.LandevelEnums;
using System.Windows;

namespace PrivoLia
{
    public class UkraineStudentMasterViewModel
    {
        /// <summary>
        /// The single record that every method reads from and that ClearingValues resets. It is a
        /// public field, so callers can swap the whole object, and the builders then read whatever
        /// sub-objects the new record carries.
        /// </summary>
        public LocalUkraineStudentMasterData _studentMstData;
        /// <summary>
        /// Created once in the constructor and reused for the lookup lists and for
        /// GetMasterDataXElement in StudentMstXElementData.
        /// </summary>
        private ListHelper lh;

        /// <summary>
        /// Starts as an empty list, and nothing in this class ever fills it.
        /// </summary>
        public List<MstType> GroupList { get; set; }
        /// <summary>
        /// GenderList, MOIList and CountriesList are public fields filled once in the constructor.
        /// They are not reloaded by ClearingValues or any other method.
        /// </summary>
        public List<CommonMstData> GenderList;
        public List<CommonMstData> MOIList;
        public List<CommonMstData> CountriesList;

        /// <summary>
        /// Loads each lookup list with its own GetCommonMstDataList call keyed by a MstTypeId
        /// value, so building a view model always fetches all three lists.
        /// </summary>
        public UkraineStudentMasterViewModel()
        {
            _studentMstData = new LocalUkraineStudentMasterData();
            lh = new ListHelper();
            GroupList = new List<MstType>();
            GenderList = lh.GetCommonMstDataList(MstTypeId.Gender);
            MOIList = lh.GetCommonMstDataList(MstTypeId.MediumofInstruction);
            CountriesList = lh.GetCommonMstDataList(MstTypeId.Countries);
        }

        /// <summary>
        /// Blanks Name, Code and Description but leaves BaseData.Id and TypeId untouched. XML built
        /// after clearing therefore still carries the previous MstId, MenuItemId and TransId
        /// values.
        /// </summary>
        public void ClearingValues()
        {
            _studentMstData.BaseData.Name = string.Empty;
            _studentMstData.BaseData.Code = string.Empty;
            _studentMstData.BaseData.Description = string.Empty;
            StudentGeneralInfoClearing();
        }

        /// <summary>
        /// Text fields become empty strings and lookup selections become fresh CommonMstData
        /// objects. DOB and the three passport dates are set to the current moment rather than to
        /// an empty value, so a cleared record still serializes real dates.
        /// </summary>
        private void StudentGeneralInfoClearing()
        {
            //General Info Clearing
            _studentMstData.StudentGeneralInfo.DOB = DateTime.Now;
            // Replaced with an object rather than null so GetStudentGeneralInfoDataXEle can read
            // Gender.Id.
            _studentMstData.StudentGeneralInfo.Gender = new CommonMstData();
            _studentMstData.StudentGeneralInfo.PlaceofBirth = string.Empty;
            _studentMstData.StudentGeneralInfo.Nationality = string.Empty;
            _studentMstData.StudentGeneralInfo.NameoftheParent = string.Empty;
            _studentMstData.StudentGeneralInfo.Occupation = string.Empty;
            _studentMstData.StudentGeneralInfo.DoorNo = string.Empty;
            _studentMstData.StudentGeneralInfo.Street = string.Empty;
            _studentMstData.StudentGeneralInfo.City = string.Empty;
            // Same reason as Gender: GetStudentAddressDataXEle reads Country.Id.
            _studentMstData.StudentGeneralInfo.Country = new CommonMstData();
            _studentMstData.StudentGeneralInfo.State = string.Empty;
            _studentMstData.StudentGeneralInfo.ZipCode = string.Empty;
            _studentMstData.StudentGeneralInfo.Telephone = string.Empty;
            _studentMstData.StudentGeneralInfo.Email = string.Empty;
            _studentMstData.StudentGeneralInfo.Mobile = string.Empty;
            //Passport Info Clearing
            _studentMstData.StudentPassportInfo.DateofExpiry = DateTime.Now;
            // The passport dates all become DateTime.Now, and GetPassportDataXEle writes them as
            // they are, so a cleared form produces current-time dates instead of missing ones.
            _studentMstData.StudentPassportInfo.DateofIssue = DateTime.Now;
            _studentMstData.StudentPassportInfo.DateofSubmission = DateTime.Now;
            _studentMstData.StudentPassportInfo.PassportFileNo = string.Empty;
            _studentMstData.StudentPassportInfo.PassportNumber = string.Empty;
            _studentMstData.StudentPassportInfo.Place = string.Empty;
            //QualifyingExamDetails
            _studentMstData.StudentQualifyingExamDetails.TenthBoardofEducation = string.Empty;
            _studentMstData.StudentQualifyingExamDetails.TenthMarksObtained = string.Empty;
            // Both mediums get new objects because GetQualifyingExamDetails reads their Id.
            _studentMstData.StudentQualifyingExamDetails.TenthMediumofInstruction = new CommonMstData();
            _studentMstData.StudentQualifyingExamDetails.TenthNameoftheExamination = string.Empty;
            _studentMstData.StudentQualifyingExamDetails.TenthRegisterNo = string.Empty;
            _studentMstData.StudentQualifyingExamDetails.TenthYearofPass = string.Empty;
            _studentMstData.StudentQualifyingExamDetails.TwelthBoardofEducation = string.Empty;
            _studentMstData.StudentQualifyingExamDetails.TwelthMarksObtained = string.Empty;
            _studentMstData.StudentQualifyingExamDetails.TwelthMediumofInstruction = new CommonMstData();
            _studentMstData.StudentQualifyingExamDetails.TwelthNameoftheExamination = string.Empty;
            _studentMstData.StudentQualifyingExamDetails.TwelthRegisterNo = string.Empty;
            _studentMstData.StudentQualifyingExamDetails.TwelthYearofPass = string.Empty;
            //Image Data
            _studentMstData.SignaturePath = string.Empty;
            // With both paths empty, StudentMstXElementData leaves out the Photo and Signature
            // elements entirely.
            _studentMstData.ImagePath = string.Empty;
        }

        #region XmlConversion
        /// <summary>
        /// Produces the shape Mst &gt; base element &gt; sections. The section order is general
        /// info, address, qualifying exam, passport, then Photo and Signature only when their paths
        /// are set. Each section is a wrapper element around exactly one data element whose
        /// attributes carry the values.
        /// </summary>
        public XElement StudentMstXElementData()
        {
            XElement rootEle = new XElement("Mst");
            // The base element comes from lh and becomes the parent of all sections, not the Mst
            // root itself.
            XElement eleGeneralData = lh.GetMasterDataXElement(_studentMstData.BaseData);
            XElement eleStudentGeneral = GetStudentGeneralInfoDataXEle();
            XElement eleStudentAdddress = GetStudentAddressDataXEle();
            // The order of these Add calls decides the child order in the output. Reordering them
            // changes the XML layout that consumers see.
            eleGeneralData.Add(eleStudentGeneral, eleStudentAdddress);
            XElement eleQualifyingDetails = GetQualifyingExamDetails();
            eleGeneralData.Add(eleQualifyingDetails);
            XElement elePassport = GetPassportDataXEle();
            eleGeneralData.Add(elePassport);
            // An empty path skips the element entirely, so no empty <Photo/> is emitted from here.
            if (!string.IsNullOrEmpty(_studentMstData.ImagePath))
            {
                XElement eleImageData = PreparePhotoDataXElement();
                eleGeneralData.Add(eleImageData);
            }
            if (!string.IsNullOrEmpty(_studentMstData.SignaturePath))
            {
                XElement eleSignData = PrepareSignatureDataXElement();
                eleGeneralData.Add(eleSignData);
            }
            
            rootEle.Add(eleGeneralData);
            return rootEle;
        }
        /// <summary>
        /// Both MenuItemId and TransId are set from BaseData.TypeId, and MstId from BaseData.Id.
        /// StudentName and RefNo are always empty strings. DOB is written through DOBAsString,
        /// while the passport builder passes DateTime values directly. Nationality is written here
        /// and again in the address element.
        /// </summary>
        public XElement GetStudentGeneralInfoDataXEle()
        {

            XElement ele = new XElement("StudentGeneralInfo",
                                new XElement("StudentGeneralInfoData",
                                new XAttribute("MenuItemId", _studentMstData.BaseData.TypeId),
                                new XAttribute("TransId", _studentMstData.BaseData.TypeId),
                                new XAttribute("MstId", _studentMstData.BaseData.Id),
                                new XAttribute("GenderId", _studentMstData.StudentGeneralInfo.Gender.Id),
                                new XAttribute("DOB", _studentMstData.StudentGeneralInfo.DOBAsString),
                                new XAttribute("StudentName", string.Empty),
                                new XAttribute("RefNo", string.Empty),
                                new XAttribute("PlaceofBirth", _studentMstData.StudentGeneralInfo.PlaceofBirth),
                                new XAttribute("Nationality", _studentMstData.StudentGeneralInfo.Nationality),
                                new XAttribute("Father", _studentMstData.StudentGeneralInfo.NameoftheParent),
                                new XAttribute("Occupation", _studentMstData.StudentGeneralInfo.Occupation)));

            return ele;
        }

        /// <summary>
        /// Renames fields on output: DoorNo becomes Address1, Street Address2, ZipCode PIN, Mobile
        /// MobileNo and Telephone OfficeNo. Address3, Phone, ContactPerson and Religion are always
        /// empty, and Caste is always 0. Country is written as the selected entry's Id, not its
        /// name.
        /// </summary>
        public XElement GetStudentAddressDataXEle()
        {

            XElement ele = new XElement("StudentAddress",
                                new XElement("StudentAddressData",
                                new XAttribute("MenuItemId", _studentMstData.BaseData.TypeId),
                                new XAttribute("TransId", _studentMstData.BaseData.TypeId),
                                new XAttribute("MstId", _studentMstData.BaseData.Id),
                                new XAttribute("Address1", _studentMstData.StudentGeneralInfo.DoorNo),
                                new XAttribute("Address2", _studentMstData.StudentGeneralInfo.Street),
                                new XAttribute("Address3", string.Empty),
                                new XAttribute("City", _studentMstData.StudentGeneralInfo.City),
                                new XAttribute("PIN", _studentMstData.StudentGeneralInfo.ZipCode),
                                new XAttribute("MobileNo", _studentMstData.StudentGeneralInfo.Mobile),
                                new XAttribute("OfficeNo", _studentMstData.StudentGeneralInfo.Telephone),
                                new XAttribute("Phone",string.Empty),
                                new XAttribute("ContactPerson",string.Empty),
                                new XAttribute("Email", _studentMstData.StudentGeneralInfo.Email),
                                new XAttribute("State", _studentMstData.StudentGeneralInfo.State),
                                new XAttribute("Country", _studentMstData.StudentGeneralInfo.Country.Id),
                                new XAttribute("Religion",string.Empty),
                                new XAttribute("Nationality", _studentMstData.StudentGeneralInfo.Nationality),
                                new XAttribute("Caste", 0)));
                                

            return ele;
        }

        /// <summary>
        /// The three dates are given to XAttribute as DateTime values, which LINQ to XML formats in
        /// XML Schema dateTime form. JoiningYear is always 0.
        /// </summary>
        public XElement GetPassportDataXEle()
        {

            XElement ele = new XElement("Passport",
                                new XElement("PassportData",
                                new XAttribute("MenuItemId", _studentMstData.BaseData.TypeId),
                                new XAttribute("TransId", _studentMstData.BaseData.TypeId),
                                new XAttribute("MstId", _studentMstData.BaseData.Id),
                                new XAttribute("PassportFileNo", _studentMstData.StudentPassportInfo.PassportFileNo),
                                new XAttribute("PassportNo", _studentMstData.StudentPassportInfo.PassportNumber),
                                new XAttribute("Place", _studentMstData.StudentPassportInfo.Place),
                                new XAttribute("DateofSubmission", _studentMstData.StudentPassportInfo.DateofSubmission),
                                new XAttribute("DateofIssue", _studentMstData.StudentPassportInfo.DateofIssue),
                                new XAttribute("DateofExpiry", _studentMstData.StudentPassportInfo.DateofExpiry), new XAttribute("JoiningYear", 0)));


            return ele;
        }

        /// <summary>
        /// Each value appears as a Tenth and a Twelth pair. The YearofPass fields are written under
        /// attribute names ending in YearandMonthofPass. The percentages are always 0, the college
        /// names and places always empty, and the mediums are written by Id.
        /// </summary>
        public XElement GetQualifyingExamDetails()
        {

            XElement ele = new XElement("QualifyingExam",
                                new XElement("QualifyingExamData",
                                new XAttribute("MenuItemId", _studentMstData.BaseData.TypeId),
                                new XAttribute("TransId", _studentMstData.BaseData.TypeId),
                                new XAttribute("MstId", _studentMstData.BaseData.Id),
                                new XAttribute("TenthNameoftheExamination", _studentMstData.StudentQualifyingExamDetails.TenthNameoftheExamination),
                                new XAttribute("TwelthNameoftheExamination", _studentMstData.StudentQualifyingExamDetails.TwelthNameoftheExamination),
                                new XAttribute("TenthRegisterNo", _studentMstData.StudentQualifyingExamDetails.TenthRegisterNo),
                                new XAttribute("TwelthRegisterNo", _studentMstData.StudentQualifyingExamDetails.TwelthRegisterNo),
                                new XAttribute("TenthYearandMonthofPass", _studentMstData.StudentQualifyingExamDetails.TenthYearofPass),
                                new XAttribute("TwelthYearandMonthofPass", _studentMstData.StudentQualifyingExamDetails.TwelthYearofPass),
                                new XAttribute("TenthBoardofEducation", _studentMstData.StudentQualifyingExamDetails.TenthBoardofEducation),
                                new XAttribute("TwelthBoardofEducation", _studentMstData.StudentQualifyingExamDetails.TwelthBoardofEducation),
                                new XAttribute("TenthMediumofInstructionId", _studentMstData.StudentQualifyingExamDetails.TenthMediumofInstruction.Id),
                                new XAttribute("TwelthMediumofInstructionId", _studentMstData.StudentQualifyingExamDetails.TwelthMediumofInstruction.Id),
                                new XAttribute("TenthMarksObtained", _studentMstData.StudentQualifyingExamDetails.TenthMarksObtained),
                                new XAttribute("TwelthMarksObtained", _studentMstData.StudentQualifyingExamDetails.TwelthMarksObtained),
                                new XAttribute("TenthPercentage", 0),
                                new XAttribute("TwelthPercentage", 0),
                                new XAttribute("TenthCollegeName", string.Empty),
                                new XAttribute("TwelthCollegeName", string.Empty),
                                new XAttribute("TenthCollegePlace", string.Empty),
                                new XAttribute("TwelthCollegePlace", string.Empty)));


            return ele;
        }
        #endregion

        #region convert local data to data
        /// <summary>
        /// Copies each general-info and address field one by one into a new
        /// UkraineStudentGeneralInfo. A property added to the info type must also be added here, or
        /// it is left at its default in the result.
        /// </summary>
        public UkraineStudentGeneralInfo GetStudentGeneralInfoAndAddressData()
        {
            UkraineStudentGeneralInfo gen = new UkraineStudentGeneralInfo();
            gen.DOB = _studentMstData.StudentGeneralInfo.DOB;
            gen.Gender = _studentMstData.StudentGeneralInfo.Gender;
            gen.PlaceofBirth = _studentMstData.StudentGeneralInfo.PlaceofBirth;
            gen.Nationality = _studentMstData.StudentGeneralInfo.Nationality;
            gen.NameoftheParent = _studentMstData.StudentGeneralInfo.NameoftheParent;
            gen.Occupation = _studentMstData.StudentGeneralInfo.Occupation;
            gen.DoorNo = _studentMstData.StudentGeneralInfo.DoorNo;
            gen.Street = _studentMstData.StudentGeneralInfo.Street;
            gen.City = _studentMstData.StudentGeneralInfo.City;
            gen.Country = _studentMstData.StudentGeneralInfo.Country;
            gen.State = _studentMstData.StudentGeneralInfo.State;
            gen.ZipCode = _studentMstData.StudentGeneralInfo.ZipCode;
            gen.Telephone = _studentMstData.StudentGeneralInfo.Telephone;
            gen.Email = _studentMstData.StudentGeneralInfo.Email;
            gen.Mobile = _studentMstData.StudentGeneralInfo.Mobile;
            return gen;
        }
        /// <summary>
        /// Copies the six passport fields into a new object, the same way as the general-info copy.
        /// </summary>
        public UkraineStudentPassportInfo GetPassportData()
        {
            UkraineStudentPassportInfo passport = new UkraineStudentPassportInfo();
            passport.PassportFileNo = _studentMstData.StudentPassportInfo.PassportFileNo;
            passport.PassportNumber = _studentMstData.StudentPassportInfo.PassportNumber;
            passport.Place = _studentMstData.StudentPassportInfo.Place;
            passport.DateofSubmission = _studentMstData.StudentPassportInfo.DateofSubmission;
            passport.DateofIssue = _studentMstData.StudentPassportInfo.DateofIssue;
            passport.DateofExpiry = _studentMstData.StudentPassportInfo.DateofExpiry;
            return passport;
        }
        /// <summary>
        /// Copies all twelve Tenth and Twelth fields. It mirrors the field set of
        /// GetQualifyingExamDetails except for the constant attributes, which exist only in the
        /// XML.
        /// </summary>
        public UkraineStudentQualifyingExamDetails GetQualifyingExamDetailsData()
        {
            UkraineStudentQualifyingExamDetails quali = new UkraineStudentQualifyingExamDetails();
            quali.TenthNameoftheExamination = _studentMstData.StudentQualifyingExamDetails.TenthNameoftheExamination;
            quali.TwelthNameoftheExamination = _studentMstData.StudentQualifyingExamDetails.TwelthNameoftheExamination;
            quali.TenthRegisterNo = _studentMstData.StudentQualifyingExamDetails.TenthRegisterNo;
            quali.TwelthRegisterNo = _studentMstData.StudentQualifyingExamDetails.TwelthRegisterNo;
            quali.TenthYearofPass = _studentMstData.StudentQualifyingExamDetails.TenthYearofPass;
            quali.TwelthYearofPass = _studentMstData.StudentQualifyingExamDetails.TwelthYearofPass;
            quali.TenthBoardofEducation = _studentMstData.StudentQualifyingExamDetails.TenthBoardofEducation;
            quali.TwelthBoardofEducation = _studentMstData.StudentQualifyingExamDetails.TwelthBoardofEducation;
            quali.TenthMarksObtained = _studentMstData.StudentQualifyingExamDetails.TenthMarksObtained;
            quali.TwelthMarksObtained = _studentMstData.StudentQualifyingExamDetails.TwelthMarksObtained;
            quali.TenthMediumofInstruction = _studentMstData.StudentQualifyingExamDetails.TenthMediumofInstruction;
            quali.TwelthMediumofInstruction = _studentMstData.StudentQualifyingExamDetails.TwelthMediumofInstruction;
            return quali;
        }
        #endregion
        #region ImageFunctions
        /// <summary>
        /// Makes the photo path relative by cutting off as many leading characters as the
        /// application base directory has. For example, with base "C:\App\" (7 characters) and
        /// ImagePath "C:\App\Images\p.jpg", Remove(0, 7) gives "Images\p.jpg". The prefix is not
        /// compared, so the path must begin with the base directory. A path shorter than it makes
        /// Remove throw ArgumentOutOfRangeException.
        /// </summary>
        private XElement PreparePhotoDataXElement()
        {
            string relativeFileName = string.Empty;
            XElement eleImage = new XElement("Photo");
            // This repeats the caller's check. If the method is reached with an empty path, it
            // returns a bare <Photo/> wrapper with no PhotoData child.
            if (!String.IsNullOrEmpty(_studentMstData.ImagePath))
            {
                string basefolder = AppDomain.CurrentDomain.BaseDirectory;
                relativeFileName = _studentMstData.ImagePath.Remove(0, basefolder.Length);
                XElement eleStudImage = new XElement("PhotoData",
                        new XAttribute("MenuItemId", _studentMstData.BaseData.TypeId),
                        new XAttribute("TransId", _studentMstData.BaseData.TypeId),
                        new XAttribute("MstId", _studentMstData.BaseData.Id),
                        new XAttribute("PhotoPath", relativeFileName),
                        new XAttribute("Photo", ""));
                eleImage.Add(eleStudImage);
            }
            return eleImage;
        }
        /// <summary>
        /// Works the same way as the photo builder, but on SignaturePath, with Signature and
        /// SignatureData element names.
        /// </summary>
        private XElement PrepareSignatureDataXElement()
        {
            string relativeSignFileName = string.Empty;
            XElement eleSignature = new XElement("Signature");
            if (!String.IsNullOrEmpty(_studentMstData.SignaturePath))
            {
                string basefolder = AppDomain.CurrentDomain.BaseDirectory;
                // The same precondition applies: SignaturePath must begin with the base directory
                // and be at least as long, or Remove throws.
                relativeSignFileName = _studentMstData.SignaturePath.Remove(0, basefolder.Length);
                XElement eleStudSign = new XElement("SignatureData",
                        new XAttribute("MenuItemId", _studentMstData.BaseData.TypeId),
                        new XAttribute("TransId", _studentMstData.BaseData.TypeId),
                        new XAttribute("MstId", _studentMstData.BaseData.Id),
                        new XAttribute("SignaturePath", relativeSignFileName),
                        new XAttribute("Signature", ""));
                eleSignature.Add(eleStudSign);
            }
            return eleSignature;
        }


        #endregion
    }
}
