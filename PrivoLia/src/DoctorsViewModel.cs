/*
 * Holds the editing state for one doctor master record and turns it into an XML document for
 * saving. The constructor seeds one empty specialization row and loads lookup lists through
 * ListHelper. The form fills _doctorsMstData, and the three Entered...IsValid checks report which
 * optional sections contain input. DoctorsMstXElementData then assembles a Mst root from private
 * builders, each of which reads the shared _doctorsMstData and stamps its rows with the same
 * TypeId and Id keys. ClearingValues resets that shared state for the next entry and restores the
 * single trailing row in both grid sources.
 */
using PrivoLia.HospitalManagementModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Xml.Linq;
using System.Data.Common;
using System.Security.Principal;

namespace PrivoLia
{
    public class DoctorsViewModel
    {
        /// <summary>
        /// Shared model that every builder, check and clearing method reads or writes. It is
        /// created in the constructor, and ClearingValues resets its contents rather than replacing
        /// it.
        /// </summary>
        public LocalDoctorsData _doctorsMstData;
        /// <summary>
        /// The empty row placed in DoctorsSpecializationDataSource at construction. After
        /// ClearingValues it is no longer in that list, because the list is emptied and a fresh row
        /// is added in its place.
        /// </summary>
        DoctorsSpecializationMstData _specializationData;
        ListHelper lh;
        /// <summary>
        /// GettingAllDataList does not fill this list, so it stays null unless it is set from
        /// outside this class.
        /// </summary>
        public List<CommonMstData> EmployeeTypeList;
        public List<CommonMstData> DepartmentList;
        public List<CommonMstData> DesignationList;
        public List<CommonMstData> SpecializationList;
        public List<CommonMstData> ShiftList;
        public List<CommonMstData> GenderList;
        /// <summary>
        /// Holds the display texts of the MaritalStatus enum rather than lookup rows, so its
        /// entries carry no Id.
        /// </summary>
        public List<string> MaritalStatusList;
        /// <summary>
        /// Starts as an empty list, and nothing in this class adds to it.
        /// </summary>
        public List<MstType> GroupList { get; set; }
      
       

        /// <summary>
        /// The empty specialization row is added before any entry, so the grid source already has
        /// the trailing row that GetDoctorsSpecializationDataXEle leaves out. The lookup lists load
        /// last.
        /// </summary>
        public DoctorsViewModel()
        {
            _doctorsMstData = new LocalDoctorsData();
            _specializationData = new DoctorsSpecializationMstData();
            lh = new ListHelper();
            GroupList = new List<MstType>();
            _doctorsMstData.DoctorsSpecializationDataSource.Add(_specializationData);
            GettingAllDataList();
        }

        /// <summary>
        /// Each call replaces the four lookup lists with fresh results from ListHelper, one per
        /// MstTypeId, and rebuilds the marital status texts, so it can be called again to refresh
        /// them.
        /// </summary>
        public void GettingAllDataList()
        {
            DepartmentList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Department);
            DesignationList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Designation);
            SpecializationList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Specialization);
            GenderList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Gender);
            MaritalStatusList = GetMaritalStatusList();
        }

        private List<string> GetMaritalStatusList()
        {
            List<string> dataList = new List<string>();

            // Enum.GetValues yields the members sorted by underlying value, so the list follows
            // that order with one text per value returned.
            foreach (TalleTor.LandevelEnums.MaritalStatus item in Enum.GetValues(typeof(TalleTor.LandevelEnums.MaritalStatus)))
            {
                int Id = Convert.ToInt32(item);
                string DisplayName = LoginUserSession.GetEnumDescription(item);

                dataList.Add(DisplayName);
            }

            return dataList;
        }

        /// <summary>
        /// Builds the Mst document. The base master element always comes first. The DoctorsMst,
        /// personal, contact and qualification sections follow only when their test holds. The
        /// specialization section is always added, and the photo section closes the document when
        /// an image path is set. The child order matches the order of these Add calls. Each flag
        /// gates one section, and EnteredPersonalInfoIsValid, EnterdContactInfoIsValid and
        /// EnterdQualificationIsValid compute matching tests.
        /// </summary>
        public XElement DoctorsMstXElementData (bool personalInfoIsValid, bool contactInfoIsValid, bool qualificationIsValid)
        {           
            XElement DoctorsDocXEle = new XElement("Mst");
            
            // ListHelper builds the common master part from BaseData, so the sections below carry
            // only their own fields plus the shared keys.
            XElement mstDataXEle = lh.GetMasterDataXElement(_doctorsMstData.BaseData);
            DoctorsDocXEle.Add(mstDataXEle);
            
            // DoctorsMst is written when any lookup has a positive Id or an image is chosen.
            // EmployeeType and Shift may be null, since their lists are not loaded. The other
            // lookup objects must be non-null here, because .Id is read directly and a null one
            // throws NullReferenceException.
            if ((_doctorsMstData.DoctorsmstData.EmployeeType?.Id > 0) || (_doctorsMstData.DoctorsmstData.Department.Id > 0) || (_doctorsMstData.DoctorsmstData.Specialization.Id> 0) || (_doctorsMstData.DoctorsmstData.Designation.Id > 0) || (_doctorsMstData.DoctorsmstData.Shift?.Id > 0) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsmstData.ImagePath)))
            {
                XElement DoctorsMstXEle = GetDoctorsMstDataXEle();
                DoctorsDocXEle.Add(DoctorsMstXEle);
            }

            if (personalInfoIsValid)
            {
                XElement DoctorsPerInfoXEle = GetDoctorsPerInfoDataXEle();
                DoctorsDocXEle.Add(DoctorsPerInfoXEle);
            }

            if (contactInfoIsValid)
            {
                XElement DoctorsContInfoXEle = GetDoctorsConInfoDataXEle();
                DoctorsDocXEle.Add(DoctorsContInfoXEle);
            }

            if(qualificationIsValid)
            {
                XElement DoctorsQuaXEle = GetDoctorsQuaDataXEle();
                DoctorsDocXEle.Add(DoctorsQuaXEle);
            }

            // This section is added unconditionally. When only the trailing grid row is present,
            // it is an element with no children.
            XElement DoctorsSpecXEle = GetDoctorsSpecializationDataXEle();
            DoctorsDocXEle.Add(DoctorsSpecXEle);
            
            // This is the same test as PreparePhotoDataXElement's inner check, so the Photo
            // element added here always holds a PhotoData child.
            if (!string.IsNullOrEmpty(_doctorsMstData.DoctorsmstData.ImagePath))
            {
                XElement DoctorsPhotoXEle = PreparePhotoDataXElement();
                DoctorsDocXEle.Add(DoctorsPhotoXEle);
            }
           

            return DoctorsDocXEle;
        }

        /// <summary>
        /// Writes one DoctorsMstData row keyed by BaseData.TypeId, used as both MenuItemId and
        /// TransId, and by BaseData.Id as MstId. Only DepartmentId and DesignationId come from the
        /// model. The employee type, specialization, shift and image attributes are written as
        /// fixed zero or empty values. Department and Designation must be non-null, because their
        /// Id is read directly.
        /// </summary>
        private XElement GetDoctorsMstDataXEle()
        {
            XElement DoctorsMstXEle = new XElement("DoctorsMst",
                new XElement("DoctorsMstData",
                new XAttribute("MenuItemId", _doctorsMstData.BaseData.TypeId),
                new XAttribute("TransId", _doctorsMstData.BaseData.TypeId),
                new XAttribute("MstId", _doctorsMstData.BaseData.Id),
                new XAttribute("EmployeeTypeId", 0),
                new XAttribute("DepartmentId", _doctorsMstData.DoctorsmstData.Department.Id),
                new XAttribute("DesignationId", _doctorsMstData.DoctorsmstData.Designation.Id),
                new XAttribute("SpecializationId", 0),
                new XAttribute("ShiftId", 0),
                new XAttribute("ImagePath", string.Empty)));

            return DoctorsMstXEle;
        }

        /// <summary>
        /// Writes one DoctorsGeneralInfoData row from the personal info model. DOB is written
        /// through DateAsyyyyMMdd and Gender as its lookup Id, so Gender must be non-null.
        /// Guardian, Mother, Profession, Document2, Weight and Caste are written as fixed empty or
        /// zero values.
        /// </summary>
        private XElement GetDoctorsPerInfoDataXEle()
        {
            XElement DoctorsGenInfoXEle = new XElement("DoctorsGeneralInfo",
                new XElement("DoctorsGeneralInfoData",
                new XAttribute("MenuItemId", _doctorsMstData.BaseData.TypeId),
                new XAttribute("TransId", _doctorsMstData.BaseData.TypeId),
                new XAttribute("MstId", _doctorsMstData.BaseData.Id),
                new XAttribute("DOB", _doctorsMstData.DoctorsPersonalInfoMstData.DateAsyyyyMMdd),
                new XAttribute("Age", _doctorsMstData.DoctorsPersonalInfoMstData.Age),
                new XAttribute("Gender", _doctorsMstData.DoctorsPersonalInfoMstData.Gender.Id),
                new XAttribute("Father", _doctorsMstData.DoctorsPersonalInfoMstData.SonOf),
                new XAttribute("Guardian", string.Empty),
                new XAttribute("Mother", string.Empty),
                new XAttribute("Profession", string.Empty),
                new XAttribute("BloodGroup", _doctorsMstData.DoctorsPersonalInfoMstData.BloodGroup),
                new XAttribute("IdentityMark1", _doctorsMstData.DoctorsPersonalInfoMstData.PANNo),
                new XAttribute("IdentityMark2", _doctorsMstData.DoctorsPersonalInfoMstData.PassportNo),
                new XAttribute("Document1", _doctorsMstData.DoctorsPersonalInfoMstData.AadharCardNo),
                new XAttribute("Document2", string.Empty),
                new XAttribute("Height", _doctorsMstData.DoctorsmstData.FeeAmount),
                new XAttribute("Weight",0M),
                new XAttribute("MotherTongue", _doctorsMstData.DoctorsPersonalInfoMstData.Religion),
                new XAttribute("Sibblings", string.Empty),
                new XAttribute("Nationality", _doctorsMstData.DoctorsPersonalInfoMstData.Nationality),
                new XAttribute("Caste", 0)));

            return DoctorsGenInfoXEle;
        }

        /// <summary>
        /// Writes one DoctorsContactInfoData row, copying the contact model attribute by attribute
        /// without trimming or checking. Each copied value must be non-null, because the XAttribute
        /// constructor throws ArgumentNullException on a null value.
        /// </summary>
        private XElement GetDoctorsConInfoDataXEle()
        {
            XElement DoctorsConInfoXEle = new XElement("DoctorsContactInfo",
                new XElement("DoctorsContactInfoData",
                new XAttribute("MenuItemId", _doctorsMstData.BaseData.TypeId),
                new XAttribute("TransId", _doctorsMstData.BaseData.TypeId),
                new XAttribute("MstId", _doctorsMstData.BaseData.Id),
                new XAttribute("Address1", _doctorsMstData.DoctorsContactInfoMstData.Address1),
                new XAttribute("Address2", _doctorsMstData.DoctorsContactInfoMstData.Address2),
                new XAttribute("Address3", _doctorsMstData.DoctorsContactInfoMstData.Address3),
                new XAttribute("City", _doctorsMstData.DoctorsContactInfoMstData.City),
                new XAttribute("State", _doctorsMstData.DoctorsContactInfoMstData.State),
                new XAttribute("PIN", _doctorsMstData.DoctorsContactInfoMstData.PIN),
                new XAttribute("Country", _doctorsMstData.DoctorsContactInfoMstData.Country),
                new XAttribute("ResidenceNo", _doctorsMstData.DoctorsContactInfoMstData.ResidenceNo),
                new XAttribute("OfficeNo", _doctorsMstData.DoctorsContactInfoMstData.OfficeNo),
                new XAttribute("MobileNo", _doctorsMstData.DoctorsContactInfoMstData.MobileNo),
                new XAttribute("Email", _doctorsMstData.DoctorsContactInfoMstData.Email),
                new XAttribute("ContactPerson", _doctorsMstData.DoctorsContactInfoMstData.MaritalStatus),
                new XAttribute("AltMobileNo", _doctorsMstData.DoctorsContactInfoMstData.Occupation),
                new XAttribute("AltEmail", _doctorsMstData.DoctorsContactInfoMstData.Remarks)));

            return DoctorsConInfoXEle;
        }

        /// <summary>
        /// Returns a Photo element with one PhotoData child when ImagePath is set, and an empty
        /// Photo element otherwise. Only the relative path is stored, and the Photo attribute is
        /// written empty.
        /// </summary>
        private XElement PreparePhotoDataXElement()
        {
            string PhotoPath = string.Empty;

            XElement PhotoMstXEle = new XElement("Photo");

            if (!string.IsNullOrEmpty(_doctorsMstData.DoctorsmstData.ImagePath))
            {
                string BasePath = AppDomain.CurrentDomain.BaseDirectory;
                // Drops as many leading characters as the application base directory has, without
                // comparing the prefix itself. For example, a base directory of C:\App\ (7
                // characters) and an ImagePath of C:\App\Photos\d1.jpg give Photos\d1.jpg. A path
                // shorter than the base directory makes String.Remove throw
                // ArgumentOutOfRangeException.
                PhotoPath = _doctorsMstData.DoctorsmstData.ImagePath.Remove(0, BasePath.Length);

                XElement PhotoDataXEle = new XElement("PhotoData",
                new XAttribute("MenuItemId", _doctorsMstData.BaseData.TypeId),
                new XAttribute("TransId", _doctorsMstData.BaseData.TypeId),
                new XAttribute("MstId", _doctorsMstData.BaseData.Id),
                new XAttribute("PhotoPath", PhotoPath),
                new XAttribute("Photo", ""));

                PhotoMstXEle.Add(PhotoDataXEle);
            }

            return PhotoMstXEle;
        }

        /// <summary>
        /// Writes one DoctorsQuaData row. The five texts Text1 to Text5 go, in that order, into the
        /// attributes named Nationality, Religion, PANNo, PassportNo and AadharCardNo. The
        /// remaining attributes are fixed empty or zero values.
        /// </summary>
        private XElement GetDoctorsQuaDataXEle()
        {
            XElement DoctorsQuaXEle = new XElement("DoctorsQua",
                new XElement("DoctorsQuaData",
                new XAttribute("MenuItemId", _doctorsMstData.BaseData.TypeId),
                new XAttribute("TransId", _doctorsMstData.BaseData.TypeId),
                new XAttribute("MstId", _doctorsMstData.BaseData.Id),
                new XAttribute("Gender",string.Empty),
                new XAttribute("DOB",string.Empty),
                new XAttribute("Age",0),
                new XAttribute("SonOf",string.Empty),
                new XAttribute("Nationality",_doctorsMstData.DoctorsQualificationMstData.Text1),
                new XAttribute("Religion",_doctorsMstData.DoctorsQualificationMstData.Text2),
                new XAttribute("PANNo",_doctorsMstData.DoctorsQualificationMstData.Text3),
                new XAttribute("PassportNo",_doctorsMstData.DoctorsQualificationMstData.Text4),
                new XAttribute("AadharCardNo",_doctorsMstData.DoctorsQualificationMstData.Text5),
                new XAttribute("DOM",string.Empty)));

            return DoctorsQuaXEle;
        }

        /// <summary>
        /// Writes one DoctorsSpecializationData child per grid row except the last, numbering the
        /// rows from 1 in RNo. The constructor and ClearingValues each leave one empty row at the
        /// end of the source, and this loop keeps that row out of the output.
        /// </summary>
        private XElement GetDoctorsSpecializationDataXEle()
        {
            XElement DoctorsSpecXEle = new XElement("DoctorsSpecialization");
            // Counts the rows seen so far, starting at 1, and doubles as the RNo value written
            // out.
            int Rno = 0;
            foreach (DoctorsSpecializationMstData doctorsspecdata in _doctorsMstData.DoctorsSpecializationDataSource)
            {
                Rno++;

                // For example, with three rows Rno runs 1, 2 and 3 against a Count of 3, so rows 1
                // and 2 are written and row 3 is skipped. With a single row, nothing is written.
                // Each written row needs a non-null Specialization, because its Id is read
                // directly.
                if (Rno < _doctorsMstData.DoctorsSpecializationDataSource.Count)
                {
                    XElement DoctorsSpecDataXEle = new XElement("DoctorsSpecializationData",
                    new XAttribute("MenuItemId", _doctorsMstData.BaseData.TypeId),
                    new XAttribute("TransId", _doctorsMstData.BaseData.TypeId),
                    new XAttribute("MstId", _doctorsMstData.BaseData.Id),
                    new XAttribute("RNo", Rno),
                    new XAttribute("SubjectId", doctorsspecdata.Specialization.Id),
                    new XAttribute("Description", doctorsspecdata.Remarks));

                    DoctorsSpecXEle.Add(DoctorsSpecDataXEle);
                }
            }
            return DoctorsSpecXEle;
        }

        /// <summary>
        /// Resets the shared model in place for a new entry. Names and codes become empty, lookups
        /// become null and the fee becomes zero, and then each section's helper runs. Both grid
        /// sources are emptied and given one new empty row each, so the trailing-row rule used by
        /// the specialization builder still holds.
        /// </summary>
        public void ClearingValues()
        {
            _doctorsMstData.BaseData.Name = string.Empty;
            _doctorsMstData.BaseData.Group = null;
            _doctorsMstData.BaseData.Code = string.Empty;
            _doctorsMstData.BaseData.Description = string.Empty;
            _doctorsMstData.DoctorsmstData.EmployeeType = null;
            _doctorsMstData.DoctorsmstData.Department = null;
            _doctorsMstData.DoctorsmstData.Designation = null;
            _doctorsMstData.DoctorsmstData.Specialization = null;
            _doctorsMstData.DoctorsmstData.Shift = null;

            _doctorsMstData.DoctorsmstData.FeeAmount = 0.00M;
            DoctorsPersonalInfoMstDataClearing();
            DoctorsContactInfoMstDataClearing();
            DoctorsQualificationInfoMstDataClearing();
            _doctorsMstData.ConsultationFeeDetailsDataSource.Clear();
            _doctorsMstData.ConsultationFeeDetailsDataSource.Add(new DoctorsFeesMstData());
            _doctorsMstData.DoctorsSpecializationDataSource.Clear();
            _doctorsMstData.DoctorsSpecializationDataSource.Add(new DoctorsSpecializationMstData());
        }
        /// <summary>
        /// DOB is reset to the current time, and the text fields are reset to empty strings.
        /// </summary>
        void DoctorsPersonalInfoMstDataClearing()
        {
            _doctorsMstData.DoctorsPersonalInfoMstData.Gender = null;
            _doctorsMstData.DoctorsPersonalInfoMstData.DOB = DateTime.Now;
            _doctorsMstData.DoctorsPersonalInfoMstData.Age = 0;
            _doctorsMstData.DoctorsPersonalInfoMstData.SonOf = string.Empty;
            _doctorsMstData.DoctorsPersonalInfoMstData.BloodGroup = string.Empty;
            _doctorsMstData.DoctorsPersonalInfoMstData.Nationality = string.Empty;
            _doctorsMstData.DoctorsPersonalInfoMstData.Religion = string.Empty;
            _doctorsMstData.DoctorsPersonalInfoMstData.PANNo = string.Empty;
            _doctorsMstData.DoctorsPersonalInfoMstData.PassportNo = string.Empty;
            _doctorsMstData.DoctorsPersonalInfoMstData.AadharCardNo = string.Empty;
        }

        /// <summary>
        /// Sets every contact string to empty, except MaritalStatus, which is set to null.
        /// EnterdContactInfoIsValid treats both empty and null as no input.
        /// </summary>
        void DoctorsContactInfoMstDataClearing()
        {
            _doctorsMstData.DoctorsContactInfoMstData.Address1 = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.Address2 = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.Address3 = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.City = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.State = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.PIN = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.Country = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.ResidenceNo = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.OfficeNo = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.MobileNo = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.Email = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.Occupation = string.Empty;
            _doctorsMstData.DoctorsContactInfoMstData.MaritalStatus = null;
            _doctorsMstData.DoctorsContactInfoMstData.Remarks = string.Empty;
        }
        /// <summary>
        /// Empties the five qualification texts, so EnterdQualificationIsValid returns false until
        /// new text is typed.
        /// </summary>
        void DoctorsQualificationInfoMstDataClearing()
        {
            _doctorsMstData.DoctorsQualificationMstData.Text1 = string.Empty;
            _doctorsMstData.DoctorsQualificationMstData.Text2 = string.Empty;
            _doctorsMstData.DoctorsQualificationMstData.Text3 = string.Empty;
            _doctorsMstData.DoctorsQualificationMstData.Text4 = string.Empty;
            _doctorsMstData.DoctorsQualificationMstData.Text5 = string.Empty;
        }

        /// <summary>
        /// Returns true as soon as any personal field holds input, and a fee above zero also
        /// counts. Gender must be non-null, because its Id is read in the first test before the ||
        /// chain can stop early.
        /// </summary>
        public bool EnteredPersonalInfoIsValid()
        {
            if((_doctorsMstData.DoctorsPersonalInfoMstData.Gender.Id > 0) || (_doctorsMstData.DoctorsPersonalInfoMstData.DOB > DateTime.Now) || (_doctorsMstData.DoctorsPersonalInfoMstData.Age > 0) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsPersonalInfoMstData.SonOf)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsPersonalInfoMstData.Nationality)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsPersonalInfoMstData.Religion)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsPersonalInfoMstData.PANNo)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsPersonalInfoMstData.PassportNo)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsPersonalInfoMstData.AadharCardNo)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsPersonalInfoMstData.BloodGroup)) || (_doctorsMstData.DoctorsmstData.FeeAmount > 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when any of the fourteen contact fields is non-empty. Each field is tested
        /// with string.IsNullOrEmpty, so null and empty both count as no input.
        /// </summary>
        public bool EnterdContactInfoIsValid()
        {
            if ((!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.Address1))|| (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.Address2))|| (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.Address3)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.City))|| (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.State))|| (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.PIN))|| (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.Country))|| (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.ResidenceNo)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.OfficeNo)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.MobileNo)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.Email)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.Occupation)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.Remarks)) || (!string.IsNullOrEmpty(_doctorsMstData.DoctorsContactInfoMstData.MaritalStatus)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when any of Text1 to Text5 is non-empty. Whitespace-only text counts as
        /// input, because IsNullOrEmpty does not trim.
        /// </summary>
        public bool EnterdQualificationIsValid()
        {
            if((!string.IsNullOrEmpty(_doctorsMstData.DoctorsQualificationMstData.Text1))||(!string.IsNullOrEmpty(_doctorsMstData.DoctorsQualificationMstData.Text2))||(!string.IsNullOrEmpty(_doctorsMstData.DoctorsQualificationMstData.Text3))||(!string.IsNullOrEmpty(_doctorsMstData.DoctorsQualificationMstData.Text4))|| (!string.IsNullOrEmpty(_doctorsMstData.DoctorsQualificationMstData.Text5)))
            {
                return true;
            }
            return false;
        }


    }
}
