/*
 * Converts a patient record between the screen's edit objects and the XML that goes to and comes
 * back from the database, and gets registration numbers from a stored procedure. On save,
 * PatientsMstXElementData builds one Mst element by calling the master, basic-info,
 * additional-info and RegInfo builders in turn. Each builder reads the shared BaseData and
 * BasicInfoMstData objects. On load, HeaderFillingValues, PatientBasicInfoFillingValues and
 * PatientAdditionalInfoFillingValues copy attributes back into those same objects, matching ids
 * against the lookup lists the constructor filled. ClearingValues and clearHeaderGet reset the
 * objects between records.
 */
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
namespace PrivoLia.HospitalManagementModel
{
    public class HSPPatientsMstViewModel
    {
        /// <summary>
        /// Master row being edited: its Id, TypeId, Code, Name, Group and RoleId feed the MstData
        /// element, and both clear methods reset it.
        /// </summary>
        public CommonMstData BaseData;
        public MstType groupData;
        /// <summary>
        /// Patient details shared by the basic and additional info builders and fillers. XML
        /// attribute names differ from the property names (ImagePath travels as Profession, IdNo as
        /// Sibblings), so a builder and its matching filler must be changed together.
        /// </summary>
        public HSPPatientBasicInfoData BasicInfoMstData;
        readonly ListHelper lh;
        readonly DataConnHelper dch;
        public long _transId;

        public List<CommonMstData> GenderList;
        /// <summary>
        /// The constructor leaves this empty, so HeaderFillingValues matches a saved group only if
        /// a caller has filled it first.
        /// </summary>
        public List<MstType> GroupList { get; set; }
        public List<MstType> MartialStatusList;
        public List<CommonMstData> StatesList;
        public List<CommonMstData> IdProofList;

        public HSPPatientsMstViewModel()
        {
            BaseData = new CommonMstData();
            groupData = new MstType();
            BasicInfoMstData = new HSPPatientBasicInfoData();
            lh = new ListHelper();
            dch = new DataConnHelper();
            _transId = 0;
            // Lookup lists are loaded once here, and the fillers take their Gender, State and
            // MaritalStatus objects from them.
            GenderList = lh.GetCommonMstDataList(MstTypeId.Gender1);

            GroupList = new List<MstType>();
            MartialStatusList = new List<MstType>();
            StatesList = new List<CommonMstData>();
            // Replaces the empty list created just above with entries built from the MaritalStatus
            // enum.
            MartialStatusList = GetMartialStatusList();
            // Assigns the session's list object itself rather than a copy, so a change to either
            // one shows in the other.
            StatesList = LoginUserSession._StatesList;
            IdProofList = lh.GetCommonMstDataList(MstTypeId.Patients);
        }

        /// <summary>
        /// Children are added in the order MstData, PatientBasicInfo, AdditionalPatientInfo,
        /// RegInfo. Gender, IdProof, State and MaritalStatus must be non-null because the builders
        /// read their Id, and Code and Name must be non-null because they are trimmed. In add mode
        /// the registration number is queried twice, once for the Name attribute and once for
        /// MaxInstNo.
        /// </summary>
        public XElement PatientsMstXElementData(bool Editmode)
        {
            XElement saveData = new XElement("Mst");
            XElement mstData = GetMasterDataXElement(Editmode);
            saveData.Add(mstData);
            XElement basicData = GetPatientsBasicInfoDataXEle();
            saveData.Add(basicData);
            XElement addData = GetPatientsAdditonalInfoDataXEle();
            saveData.Add(addData);
            XElement regData = GetRegInfoDataXEle();
            saveData.Add(regData);
            return saveData;
        }

        public XElement GetMasterDataXElement(bool EditMode)
        {
            long regId;
            string todaydate = DateTime.Now.ToString("yyyy-MM-dd"); string time = String.Format("{0:HH:mm:ss}", DateTime.Now);
            // Example: a TypeId below PatientsCat gets the Patient role, while a TypeId at or
            // above it is copied into RoleId unchanged.
            if (BaseData.TypeId < (int)MstTypeId.PatientsCat)
            {
                BaseData.RoleId = Convert.ToInt32(MstRoleId.Patient);
            }
            else
            {
                BaseData.RoleId = BaseData.TypeId;
            }
            // Edit mode reuses the RegistrationId that HeaderFillingValues read from the Name
            // attribute, so the number stays stable across saves.
            if (!EditMode)
            {
                regId = GenerateRegId();
            }
            else
            {
                regId = BaseData.RegistrationId;
            }
            // The registration number is written as Name and the patient name as Description.
            // CreatedDate comes from Date1, not today, while CreatedTime is the current clock
            // time.
            XElement saveData = new XElement("MstData",
                new XAttribute("MstId", BaseData.Id),
                new XAttribute("Name", regId),
                new XAttribute("TypeId", BaseData.TypeId),
                new XAttribute("ParentId", BaseData.ParentId),
                new XAttribute("Code", BaseData.Code.Trim()),
                new XAttribute("Description", BaseData.Name.Trim()),
                new XAttribute("Inactive", BaseData.Inactive),
                new XAttribute("GroupId", BaseData.GroupId),
                new XAttribute("RoleId", BaseData.RoleId),
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("CreatedDate", BasicInfoMstData.Date1.ToString("yyyy-MM-dd")),
                new XAttribute("CreatedTime", time));
            return saveData;
        }

        private XElement GetPatientsBasicInfoDataXEle()
        {
            // MenuItemId and TransId both carry TypeId, and MotherTongue and Caste are always
            // written as empty strings.
            XElement saveData = new XElement("PatientBasicInfo", new XElement("PatientBasicInfoData",
                new XAttribute("MenuItemId", BaseData.TypeId),
                new XAttribute("TransId", BaseData.TypeId),
                new XAttribute("MstId", BaseData.Id),
                new XAttribute("DOB", BasicInfoMstData.DateAsyyyyMMdd),
                new XAttribute("Age", BasicInfoMstData.Age),
                new XAttribute("Gender", BasicInfoMstData.Gender.Id),
                new XAttribute("Father", BasicInfoMstData.SonOf),
                new XAttribute("Guardian", BasicInfoMstData.Relation),
                new XAttribute("Mother", BasicInfoMstData.AttenderName),
                new XAttribute("Profession", BasicInfoMstData.ImagePath),
                new XAttribute("BloodGroup", BasicInfoMstData.BloodGroup),
                new XAttribute("IdentityMark1", BasicInfoMstData.IdProof.Id),
                new XAttribute("IdentityMark2", BasicInfoMstData.ContactNo),
                new XAttribute("Document1", BasicInfoMstData.CaseFile),
                new XAttribute("Document2", BasicInfoMstData.AttenderMobileNo),
                new XAttribute("Height", BasicInfoMstData.Height),
                new XAttribute("Weight", BasicInfoMstData.Weight),
                new XAttribute("MotherTongue", string.Empty),
                new XAttribute("Sibblings", BasicInfoMstData.IdNo),
                new XAttribute("Nationality", BasicInfoMstData.Nationality),
                new XAttribute("Caste", string.Empty)
                ));
            return saveData;
        }

        private XElement GetPatientsAdditonalInfoDataXEle()
        {
            // The MaritalStatus id travels as ContactPerson, Occupation as AltMobileNo and
            // PatientRemarks as AltEmail, mirroring PatientAdditionalInfoFillingValues.
            XElement saveData = new XElement("AdditionalPatientInfo", new XElement("AdditionalPatientInfoData",
                new XAttribute("MenuItemId", BaseData.TypeId),
                new XAttribute("TransId", BaseData.TypeId),
                new XAttribute("MstId", BaseData.Id),
                new XAttribute("Address1", BasicInfoMstData.Address1),
                new XAttribute("Address2", BasicInfoMstData.Address2),
                new XAttribute("Address3", BasicInfoMstData.Address3),
                new XAttribute("City", BasicInfoMstData.City),
                new XAttribute("State", BasicInfoMstData.State.Id),
                new XAttribute("PIN", BasicInfoMstData.PIN),
                new XAttribute("Country", BasicInfoMstData.Country),
                new XAttribute("ResidenceNo", BasicInfoMstData.ResidenceNo),
                new XAttribute("OfficeNo", BasicInfoMstData.OfficeNo),
                new XAttribute("MobileNo", BasicInfoMstData.MobileNo),
                new XAttribute("Email", BasicInfoMstData.Email),
                new XAttribute("ContactPerson", BasicInfoMstData.MaritalStatus.Id),
                new XAttribute("AltMobileNo", BasicInfoMstData.Occupation),
                new XAttribute("AltEmail", BasicInfoMstData.PatientRemarks)
                ));
            return saveData;
        }

        private XElement GetRegInfoDataXEle()
        {
            // Calls GenerateRegId on its own, separately from GetMasterDataXElement, so it runs
            // another database query even in edit mode.
            long regId = GenerateRegId();
            XElement regData = new XElement("RegInfo",
                new XElement("RegInfoData",
                new XAttribute("MaxInstNo", regId)
                ));
            return regData;
        }

        public long GenerateRegId()
        {
            long regId = 0;
            XElement saveData = new XElement("Master");
            // Sends an empty Master element as the parameter set and reads the result back as
            // text.
            string genId = dch.GetResultFromDataBase(SPName.RegNoGeneration.ToString(), saveData, TransType.Identity.ToString());

            // Example: a returned "100245" gives 100246. A null or empty result falls back to
            // 100000, and non-numeric text makes Convert.ToInt64 throw FormatException.
            if (!string.IsNullOrEmpty(genId))
            {
                regId = Convert.ToInt64(genId) + 1;
            }
            else
            {
                regId = 100000;
            }
            return regId;
        }

        /// <summary>
        /// Leaves Date1, ImagePath, IdProof, IdNo and the Ip fields as they were. Gender,
        /// MaritalStatus and State become null, so they must be set again before building XML.
        /// </summary>
        public void ClearingValues()
        {
            BaseData.Name = string.Empty;
            BaseData.Code = string.Empty;
            BaseData.Group = null;
            BaseData.Description = string.Empty;
            BasicInfoMstData.DOB = DateTime.Now;
            BasicInfoMstData.Gender = null;
            BasicInfoMstData.Age = 0;
            BasicInfoMstData.SonOf = string.Empty;
            BasicInfoMstData.BloodGroup = string.Empty;
            BasicInfoMstData.Nationality = string.Empty;
            BasicInfoMstData.ContactNo = string.Empty;
            BasicInfoMstData.Relation = string.Empty;
            BasicInfoMstData.CaseFile = string.Empty;
            BasicInfoMstData.AttenderName = string.Empty;
            BasicInfoMstData.AttenderMobileNo = string.Empty;
            BasicInfoMstData.Height = 0;
            BasicInfoMstData.Weight = 0;
            BasicInfoMstData.Address1 = string.Empty;
            BasicInfoMstData.Address2 = string.Empty;
            BasicInfoMstData.Address3 = string.Empty;
            BasicInfoMstData.City = string.Empty;
            BasicInfoMstData.Country = string.Empty;
            BasicInfoMstData.PIN = string.Empty;
            BasicInfoMstData.MaritalStatus = null;
            BasicInfoMstData.State = null;
            BasicInfoMstData.MobileNo = string.Empty;
            BasicInfoMstData.ResidenceNo = string.Empty;
            BasicInfoMstData.OfficeNo = string.Empty;
            BasicInfoMstData.Email = string.Empty;
            BasicInfoMstData.Occupation = string.Empty;
            BasicInfoMstData.PatientRemarks = string.Empty;
        }
        /// <summary>
        /// Resets everything ClearingValues does, plus the Ip header fields, Date1, ImagePath,
        /// IdProof and IdNo.
        /// </summary>
        public void clearHeaderGet()
        {
            BasicInfoMstData.IpName = string.Empty;
            BasicInfoMstData.RgId = string.Empty;
            BasicInfoMstData.IpPatientName = string.Empty;
            BasicInfoMstData.IpMobile = string.Empty;
            BaseData.Name = string.Empty;
            BaseData.Code = string.Empty;
            BaseData.Group = null;
            if (BaseData.Group != null)
                BaseData.Group.Name = string.Empty;
            BaseData.Description = string.Empty;
            BasicInfoMstData.Date1 = DateTime.Now;
            BasicInfoMstData.DOB = DateTime.Now;
            BasicInfoMstData.Gender = null;
            BasicInfoMstData.Age = 0;
            BasicInfoMstData.SonOf = string.Empty;
            BasicInfoMstData.BloodGroup = string.Empty;
            BasicInfoMstData.Nationality = string.Empty;
            BasicInfoMstData.ContactNo = string.Empty;
            BasicInfoMstData.Relation = string.Empty;
            BasicInfoMstData.CaseFile = string.Empty;
            BasicInfoMstData.AttenderName = string.Empty;
            BasicInfoMstData.AttenderMobileNo = string.Empty;
            BasicInfoMstData.Height =0;
            BasicInfoMstData.Weight = 0;
            BasicInfoMstData.Address1 = string.Empty;
            BasicInfoMstData.Address2 = string.Empty;
            BasicInfoMstData.Address3 = string.Empty;
            BasicInfoMstData.City = string.Empty;
            BasicInfoMstData.Country = string.Empty;
            BasicInfoMstData.PIN = string.Empty;
            BasicInfoMstData.MaritalStatus = null;
            BasicInfoMstData.State = null;
            BasicInfoMstData.MobileNo = string.Empty;
            BasicInfoMstData.ResidenceNo = string.Empty;
            BasicInfoMstData.OfficeNo = string.Empty;
            BasicInfoMstData.Email = string.Empty;
            BasicInfoMstData.Occupation = string.Empty;
            BasicInfoMstData.PatientRemarks = string.Empty;

            BasicInfoMstData.ImagePath = string.Empty;


            BasicInfoMstData.IdProof = null;
            BasicInfoMstData.IdNo = string.Empty;
        }
        List<MstType> GetMartialStatusList()
        {
            List<MstType> MartialStatusList = new List<MstType>();
            // Enum.GetValues returns members sorted by their underlying value. Each entry's Id is
            // that value, and its text comes from LoginUserSession.GetEnumDescription.
            foreach (MaritalStatus v in Enum.GetValues(typeof(MaritalStatus)))
            {
                var value = Convert.ToInt32(v);
                var name = LoginUserSession.GetEnumDescription(v);
                var data = new MstType(value, name);
                MartialStatusList.Add(data);
            }
            return MartialStatusList;
        }
        /// <summary>
        /// A missing required attribute makes .Value throw NullReferenceException, and non-numeric
        /// text makes the conversions throw FormatException. RoleId is the only optional attribute,
        /// and RoleId keeps its previous value when the attribute is absent.
        /// </summary>
        public void HeaderFillingValues(XElement resultXEle)
        {
            BaseData.Id = Convert.ToInt64(resultXEle.Attribute("MstId").Value);
            BaseData.TypeId = Convert.ToInt32(resultXEle.Attribute("TypeId").Value);
            BaseData.RegistrationId = Convert.ToInt64(resultXEle.Attribute("Name").Value);
            // Group starts as a new entry holding the saved id, so GroupList entries are not
            // modified and a cleared Group does not matter.
            long groupId = Convert.ToInt64(resultXEle.Attribute("ParentId").Value);
            BaseData.Group = new MstType { Id = groupId };
            if (!string.IsNullOrEmpty(resultXEle.Attribute("ParentId").Value))
            {
                // With several matching entries, the last one in GroupList wins; with no match,
                // Group stays the new entry holding the id.
                foreach (MstType grp in GroupList)
                {
                    if (grp.Id.Equals(groupId))
                    {
                        BaseData.Group = grp;
                    }
                }
            }
            BaseData.Code = resultXEle.Attribute("Code").Value;
            BaseData.Name = resultXEle.Attribute("Description").Value;
            BaseData.Inactive = Convert.ToInt32(resultXEle.Attribute("Inactive").Value);
            BaseData.GroupId = Convert.ToInt32(resultXEle.Attribute("GroupId").Value);
            if (resultXEle.Attribute("RoleId") != null)
                BaseData.RoleId = Convert.ToInt32(resultXEle.Attribute("RoleId").Value);
            // Restoring Date1 makes the next save write the original CreatedDate back instead of
            // the current date.
            BasicInfoMstData.Date1 = Convert.ToDateTime(resultXEle.Attribute("CreatedDate").Value);
        }

        public void PatientBasicInfoFillingValues(XElement dataXele)
        {

            BasicInfoMstData.DOB = Convert.ToDateTime(dataXele.Attribute("DOB").Value);
            // Gender starts as a new entry holding the saved id before the list lookup below, so
            // GenderList entries are not modified.
            long genderId = Convert.ToInt64(dataXele.Attribute("Gender").Value);
            BasicInfoMstData.Gender = new CommonMstData { Id = genderId };
            // A zero or negative id keeps the placeholder. A positive id with no match in
            // GenderList makes [0] throw ArgumentOutOfRangeException, and with duplicate ids the
            // first match is used.
            if (genderId > 0)
            {
                BasicInfoMstData.Gender = GenderList.Where(x => x.Id.Equals(genderId)).ToList()[0];
            }

            BasicInfoMstData.Age = Convert.ToInt32(dataXele.Attribute("Age").Value);
            BasicInfoMstData.Height = Convert.ToDecimal(dataXele.Attribute("Height").Value);
            BasicInfoMstData.Weight = Convert.ToDecimal(dataXele.Attribute("Weight").Value);
            BasicInfoMstData.SonOf = dataXele.Attribute("Father").Value;
            BasicInfoMstData.Relation = dataXele.Attribute("Guardian").Value;
            BasicInfoMstData.BloodGroup = dataXele.Attribute("BloodGroup").Value;
            BasicInfoMstData.ContactNo = dataXele.Attribute("IdentityMark2").Value;
            BasicInfoMstData.CaseFile = dataXele.Attribute("Document1").Value;
            BasicInfoMstData.Nationality = dataXele.Attribute("Nationality").Value;
            BasicInfoMstData.AttenderName = dataXele.Attribute("Mother").Value;
            BasicInfoMstData.AttenderMobileNo = dataXele.Attribute("Document2").Value;

            // Passes the raw attribute text to lh for resolution, instead of searching IdProofList
            // as Gender does with its list.
            BasicInfoMstData.IdProof = lh.GetCommonMstData(dataXele.Attribute("IdentityMark1").Value);
            BasicInfoMstData.ImagePath = dataXele.Attribute("Profession").Value;
            BasicInfoMstData.IdNo = dataXele.Attribute("Sibblings").Value;
        }

        public void PatientAdditionalInfoFillingValues(XElement dataXe)
        {
            // A zero id leaves State untouched rather than setting a placeholder, so an earlier
            // record's state remains unless a clear method ran first. A positive id with no match
            // throws ArgumentOutOfRangeException.
            long stateId = Convert.ToInt64(dataXe.Attribute("State").Value);
            if (stateId > 0)
            {
                BasicInfoMstData.State = StatesList.Where(x => x.Id.Equals(stateId)).ToList()[0];
            }
            // Marital status is stored under ContactPerson and follows the same rule as State:
            // zero leaves it as it was.
            long mstatusId = Convert.ToInt64(dataXe.Attribute("ContactPerson").Value);
            if (mstatusId > 0)
            {
                BasicInfoMstData.MaritalStatus = MartialStatusList.Where(x => x.Id.Equals(mstatusId)).ToList()[0];
            }
            BasicInfoMstData.Address1 = dataXe.Attribute("Address1").Value;
            BasicInfoMstData.Address2 = dataXe.Attribute("Address2").Value;
            BasicInfoMstData.Address3 = dataXe.Attribute("Address3").Value;
            BasicInfoMstData.City = dataXe.Attribute("City").Value;
            BasicInfoMstData.PIN = dataXe.Attribute("PIN").Value;
            BasicInfoMstData.Country = dataXe.Attribute("Country").Value;
            BasicInfoMstData.ResidenceNo = dataXe.Attribute("ResidenceNo").Value;
            BasicInfoMstData.OfficeNo = dataXe.Attribute("OfficeNo").Value;
            BasicInfoMstData.MobileNo = dataXe.Attribute("MobileNo").Value;
            BasicInfoMstData.Email = dataXe.Attribute("Email").Value;
            BasicInfoMstData.Occupation = dataXe.Attribute("AltMobileNo").Value;
            BasicInfoMstData.PatientRemarks = dataXe.Attribute("AltEmail").Value;
        }
    }
}
