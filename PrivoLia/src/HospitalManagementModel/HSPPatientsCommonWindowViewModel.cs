/*
 * Keeps one patient record in BasicInfoMstData and fills it from XML, resets it, and copies it out
 * for print headers. FillValuesOfTheTransaction parses a string and, for each MstData child of the
 * root, runs FillingMstData and then hands its MstGeneralInfoData and AddressData children to the
 * matching fill methods. RoomTypeFillingFilling and AdmittedDateFilling take elements that are
 * already parsed and add room and admission details to the same record. The fill methods overwrite
 * only the fields they read, so values from an earlier patient stay unless ClearProcess runs
 * first. Gender, State and MaritalStatus are looked up in lists and fall back to a bare record
 * that holds only the Id.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public class HSPPatientsCommonWindowViewModel
    {
        ListHelper lh;
        public PrivoLia.MstType groupData;
        /// <summary>
        /// The one record that every method here reads or writes; the fill methods write into it in
        /// place and never replace it.
        /// </summary>
        public HSPPatientBasicInfoData BasicInfoMstData;
        public HSPPatientsCommonWindowViewModel()
        {
            lh = new ListHelper();
            groupData = new MstType();
            BasicInfoMstData = new HSPPatientBasicInfoData();
        }
        /// <summary>
        /// Resets the patient fields to blanks or zero, and dates to DateTime.Now. RgId,
        /// IpPatientName, OutBaseData, ResidenceNo, OfficeNo, RoomAmount, AdmittedTime,
        /// AdmittedStatus and BaseData's TypeId, ParentId, Inactive, GroupId and RoleId are left as
        /// they were.
        /// </summary>
        public void ClearProcess()
        {
            BasicInfoMstData.BaseData.Id = 0;
            BasicInfoMstData.BaseData.Name = string.Empty;
            BasicInfoMstData.BaseData.Code = string.Empty;
            BasicInfoMstData.BaseData.Description = string.Empty;

            BasicInfoMstData.Name = string.Empty;
            BasicInfoMstData.Code = string.Empty;
            BasicInfoMstData.Description = string.Empty;
            BasicInfoMstData.CreatedDate = DateTime.Now;

            BasicInfoMstData.DOB = DateTime.Now;
            BasicInfoMstData.Gender = null;
            BasicInfoMstData.Age = 0;
            BasicInfoMstData.BloodGroup = string.Empty;
            BasicInfoMstData.CaseFile = string.Empty;
            BasicInfoMstData.SonOf = string.Empty;
            BasicInfoMstData.Relation = string.Empty;
            BasicInfoMstData.ContactNo = string.Empty;
            BasicInfoMstData.Height = 0;
            BasicInfoMstData.Weight = 0;
            BasicInfoMstData.Nationality = string.Empty;
            BasicInfoMstData.AttenderName = string.Empty;
            BasicInfoMstData.AttenderMobileNo = string.Empty;

            BasicInfoMstData.Address1 = string.Empty;
            BasicInfoMstData.Address1 = string.Empty;
            BasicInfoMstData.Address2 = string.Empty;
            BasicInfoMstData.Address3 = string.Empty;
            BasicInfoMstData.City = string.Empty;
            BasicInfoMstData.MaritalStatus = null;
            BasicInfoMstData.PIN = string.Empty;
            BasicInfoMstData.Country = string.Empty;
            BasicInfoMstData.State = null;
            BasicInfoMstData.Occupation = string.Empty;
            BasicInfoMstData.MobileNo = string.Empty;
            BasicInfoMstData.Email = string.Empty;
            BasicInfoMstData.PatientRemarks = string.Empty;

            // These four get fresh empty objects, unlike Gender, MaritalStatus and State above,
            // which become null, so their members can be read after a clear without a null check.
            BasicInfoMstData.RoomNo = new CommonMstData();
            BasicInfoMstData.RoomTypes = new CommonMstData();
            BasicInfoMstData.Floor = string.Empty;
            BasicInfoMstData.Ward = string.Empty;
            BasicInfoMstData.ConsultantDoctor = new CommonMstData();
            BasicInfoMstData.RefDoctor = string.Empty;
            BasicInfoMstData.IdProof = new CommonMstData();

            BasicInfoMstData.ImagePath = string.Empty;

            BasicInfoMstData.AdmittedDate = DateTime.Now;
            BasicInfoMstData.InPatientTransId = 0;
            BasicInfoMstData.Balance = 0;
            BasicInfoMstData.IdNo = string.Empty;
        }

        /// <summary>
        /// Clears only the two search fields, which ClearProcess does not touch, so a full reset
        /// calls both.
        /// </summary>
        public void SearchDetailsClear()
        {
            BasicInfoMstData.RgId = string.Empty;
            BasicInfoMstData.IpPatientName = string.Empty;
        }

        /// <summary>
        /// XElement.Parse throws on null, empty or malformed text. Only direct children of the root
        /// are checked, and a second MstData overwrites what the first one wrote. FillingMstData
        /// runs before the child elements are read.
        /// </summary>
        public void FillValuesOfTheTransaction(string xele)
        {
            XElement xEle = XElement.Parse(xele);
            foreach (XElement tEle in xEle.Elements())
            {
                // The string converts to an XName with no namespace, so an MstData element inside
                // a namespace does not match.
                if (tEle.Name == "MstData")
                {
                    FillingMstData(tEle);

                    foreach (XElement dataEle in tEle.Elements())
                    {
                        if (dataEle.Name == "MstGeneralInfoData")
                        {
                            FillingBasicInfoData(dataEle);
                        }
                        if (dataEle.Name == "AddressData")
                        {
                            FillingAdditionalPatientInfoData(dataEle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// MstId, OutPatientMstId and RoleId are optional. Every other attribute read here must
        /// exist, or .Value throws NullReferenceException, and a non-numeric value throws
        /// FormatException.
        /// </summary>
        public void FillingMstData(XElement xEle)
        {
            if (xEle.Attribute("MstId") != null) BasicInfoMstData.BaseData.Id = Convert.ToInt64(xEle.Attribute("MstId").Value);
            if (xEle.Attribute("OutPatientMstId") != null) BasicInfoMstData.OutBaseData.Id = Convert.ToInt64(xEle.Attribute("OutPatientMstId").Value);
            BasicInfoMstData.BaseData.TypeId = Convert.ToInt32(xEle.Attribute("TypeId").Value);
            BasicInfoMstData.BaseData.ParentId = Convert.ToInt64(xEle.Attribute("ParentId").Value);
            BasicInfoMstData.BaseData.Code = xEle.Attribute("Code").Value;
            // BaseData.Name takes the Description attribute and BaseData.Description takes the
            // Name attribute. AssignPatientDetailsToHeaderPrintingPurpose swaps them back, so the
            // two methods must change together.
            BasicInfoMstData.BaseData.Name = xEle.Attribute("Description").Value;
            BasicInfoMstData.BaseData.Description = xEle.Attribute("Name").Value;
            BasicInfoMstData.BaseData.Inactive = Convert.ToInt32(xEle.Attribute("Inactive").Value);
            BasicInfoMstData.BaseData.GroupId = Convert.ToInt32(xEle.Attribute("GroupId").Value);
            if (xEle.Attribute("RoleId") != null) BasicInfoMstData.BaseData.RoleId = Convert.ToInt32(xEle.Attribute("RoleId").Value);
            // Convert.ToDateTime parses with the current culture, so the text must match that
            // culture's date format.
            BasicInfoMstData.CreatedDate = Convert.ToDateTime(xEle.Attribute("CreatedDate").Value);

            // The top-level copies follow BaseData, so Name also holds the Description attribute.
            BasicInfoMstData.Name = BasicInfoMstData.BaseData.Name;
            BasicInfoMstData.Code = BasicInfoMstData.BaseData.Code;
            BasicInfoMstData.Description = BasicInfoMstData.BaseData.Description;
        }

        public void FillingAdditionalPatientInfoData(XElement dataXele)
        {
            // Each attribute read directly here must be present, or .Value throws
            // NullReferenceException. Only State and ContactPerson are checked first.
            BasicInfoMstData.Address1 = dataXele.Attribute("Address1").Value;
            BasicInfoMstData.Address2 = dataXele.Attribute("Address2").Value;
            BasicInfoMstData.Address3 = dataXele.Attribute("Address3").Value;
            BasicInfoMstData.City = dataXele.Attribute("City").Value;
            // State is looked up only when the attribute is present and non-empty. An Id not found
            // in LoginUserSession._StatesList leaves a bare record holding only that Id. State
            // starts as a new record, so the list entry it held before is not changed.
            if (dataXele.Attribute("State") != null && !string.IsNullOrEmpty(dataXele.Attribute("State").Value))
            {
                BasicInfoMstData.State = new CommonMstData();
                BasicInfoMstData.State.Id = Convert.ToInt64(dataXele.Attribute("State").Value);
                foreach (CommonMstData state in LoginUserSession._StatesList)
                {
                    if (state.Id.Equals(BasicInfoMstData.State.Id))
                    {
                        BasicInfoMstData.State = state;
                    }
                }
            }
            BasicInfoMstData.PIN = dataXele.Attribute("PIN").Value;
            BasicInfoMstData.Country = dataXele.Attribute("Country").Value;
            BasicInfoMstData.ResidenceNo = dataXele.Attribute("ResidenceNo").Value;
            BasicInfoMstData.OfficeNo = dataXele.Attribute("OfficeNo").Value;
            BasicInfoMstData.MobileNo = dataXele.Attribute("MobileNo").Value;
            BasicInfoMstData.Email = dataXele.Attribute("Email").Value;
            // MaritalStatus is read from the ContactPerson attribute in the same way as State. It
            // starts as a bare MstType holding the Id and is swapped for the matching list entry.
            // The loop does not stop at the first match, so with duplicate Ids the last entry
            // wins. An absent or empty attribute leaves the earlier MaritalStatus in place.
            if (dataXele.Attribute("ContactPerson") != null && !string.IsNullOrEmpty(dataXele.Attribute("ContactPerson").Value))
            {
                BasicInfoMstData.MaritalStatus = new MstType();
                BasicInfoMstData.MaritalStatus.Id = Convert.ToInt64(dataXele.Attribute("ContactPerson").Value);
                foreach (MstType martial in lh.GetMartialStatusList())
                {
                    if (martial.Id.Equals(BasicInfoMstData.MaritalStatus.Id))
                    {
                        BasicInfoMstData.MaritalStatus = martial;
                    }
                }
            }
            // Occupation comes from AltMobileNo and PatientRemarks from AltEmail, and the print
            // copy keeps them under these same property names.
            BasicInfoMstData.Occupation = dataXele.Attribute("AltMobileNo").Value;
            BasicInfoMstData.PatientRemarks = dataXele.Attribute("AltEmail").Value;
        }

        /// <summary>
        /// DOB must be present and parseable. Gender follows the State pattern against the
        /// GenderData list. For example, Gender="2" with a list entry whose Id is 2 sets Gender to
        /// that entry, while Gender="9" with no such entry leaves a new record holding only Id 9.
        /// </summary>
        public void FillingBasicInfoData(XElement dataXele)
        {
            BasicInfoMstData.DOB = Convert.ToDateTime(dataXele.Attribute("DOB").Value);
            if (dataXele.Attribute("Gender") != null && !string.IsNullOrEmpty(dataXele.Attribute("Gender").Value))
            {
                BasicInfoMstData.Gender = new CommonMstData();
                BasicInfoMstData.Gender.Id = Convert.ToInt64(dataXele.Attribute("Gender").Value);
                foreach (CommonMstData Gender in lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.GenderData))
                {
                    if (Gender.Id.Equals(BasicInfoMstData.Gender.Id))
                    {
                        BasicInfoMstData.Gender = Gender;
                    }
                }
            }
            // Convert.ToInt32 and Convert.ToDecimal throw FormatException on an empty string, so
            // Age, Height and Weight must hold numbers.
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
            // IdProof takes whatever lh.GetCommonMstData returns for the IdentityMark1 text.
            // Unlike Gender, it is assigned even when that text is empty, but the attribute itself
            // must exist.
            BasicInfoMstData.IdProof = lh.GetCommonMstData(dataXele.Attribute("IdentityMark1").Value);
            BasicInfoMstData.IdNo = dataXele.Attribute("Sibblings").Value;
            BasicInfoMstData.ImagePath = dataXele.Attribute("Profession").Value;
        }

        /// <summary>
        /// Scans only direct children, and each RoomData element overwrites the one before it, so
        /// the last one wins. With no RoomData child, the room fields keep their values.
        /// </summary>
        public void RoomTypeFillingFilling(XElement resultXEle)
        {
            foreach (XElement pEle in resultXEle.Elements())
            {
                // Name.ToString() gives the expanded name, with "{namespace}" in front when there
                // is one, so only an element without a namespace matches.
                if (pEle.Name.ToString() == "RoomData")
                {
                    BasicInfoMstData.RoomNo = lh.GetCommonMstData(pEle.Attribute("RoomId").Value);
                    BasicInfoMstData.RoomTypes = lh.GetCommonMstData(pEle.Attribute("RoomTypeId").Value);
                    // RoomAmount is optional. When it is absent, the earlier amount stays, and
                    // ClearProcess does not reset it either.
                    if (pEle.Attribute("RoomAmount") != null) BasicInfoMstData.RoomAmount = Convert.ToDecimal(pEle.Attribute("RoomAmount").Value);
                    BasicInfoMstData.Floor = pEle.Attribute("Floor").Value;
                    BasicInfoMstData.Ward = pEle.Attribute("Ward").Value;
                }
            }
        }

        /// <summary>
        /// Same scan as RoomTypeFillingFilling, for AdmitDate children. AdmittedStatus becomes
        /// "Admitted" only when such a child is found. ClearProcess does not reset AdmittedStatus
        /// or AdmittedTime.
        /// </summary>
        public void AdmittedDateFilling(XElement resultXEle)
        {
            foreach (XElement pEle in resultXEle.Elements())
            {
                if (pEle.Name.ToString() == "AdmitDate")
                {
                    BasicInfoMstData.AdmittedDate = Convert.ToDateTime(pEle.Attribute("AdmittedDate").Value);
                    // A time-only string parses to that time on the current date.
                    BasicInfoMstData.AdmittedTime = Convert.ToDateTime(pEle.Attribute("AdmittedTime").Value);
                    BasicInfoMstData.InPatientTransId = Convert.ToInt64(pEle.Attribute("InPatientTransId").Value);
                    BasicInfoMstData.ConsultantDoctor = lh.GetCommonMstData(pEle.Attribute("Doctor").Value);
                    BasicInfoMstData.RefDoctor = pEle.Attribute("RefDoctor").Value;
                    BasicInfoMstData.AdmittedStatus = "Admitted";
                }
            }
        }

        /// <summary>
        /// Copies into the caller's object and returns that same object. A null argument returns
        /// null and nothing is copied, and data.BaseData must not be null. Gender, State,
        /// MaritalStatus, RoomNo, RoomTypes and IdProof are shared by reference, and ClearProcess
        /// later gives the view model new objects, so the copy keeps the old ones.
        /// ConsultantDoctor, RefDoctor, AdmittedDate, AdmittedTime, ImagePath, ResidenceNo,
        /// OfficeNo and IpPatientName are not copied, so data keeps its own values for them.
        /// </summary>
        public HSPPatientBasicInfoData AssignPatientDetailsToHeaderPrintingPurpose(HSPPatientBasicInfoData data)
        {
            if (data != null)
            {
                data.BaseData.Id = BasicInfoMstData.BaseData.Id;
                // This swaps Name and Description back. For example, with XML Name="N" and
                // Description="D", FillingMstData sets Name to "D" and Description to "N", and
                // this copy sets data.Name to "N" and data.Description to "D".
                data.BaseData.Name = BasicInfoMstData.Description;
                data.BaseData.Code = BasicInfoMstData.Code;
                data.BaseData.Description = BasicInfoMstData.Name;

                data.Name = BasicInfoMstData.Description;
                data.Code = BasicInfoMstData.Code;
                data.Description = BasicInfoMstData.Name;
                data.CreatedDate = BasicInfoMstData.CreatedDate;

                data.DOB = BasicInfoMstData.DOB;
                data.Gender = BasicInfoMstData.Gender;
                data.Age = BasicInfoMstData.Age;
                data.BloodGroup = BasicInfoMstData.BloodGroup;
                data.CaseFile = BasicInfoMstData.CaseFile;
                data.SonOf = BasicInfoMstData.SonOf;
                data.Relation = BasicInfoMstData.Relation;
                data.ContactNo = BasicInfoMstData.ContactNo;
                data.Height = BasicInfoMstData.Height;
                data.Weight = BasicInfoMstData.Weight;
                data.Nationality = BasicInfoMstData.Nationality;
                data.AttenderName = BasicInfoMstData.AttenderName;
                data.AttenderMobileNo = BasicInfoMstData.AttenderMobileNo;

                data.Address1 = BasicInfoMstData.Address1;
                data.Address2 = BasicInfoMstData.Address2;
                data.Address3 = BasicInfoMstData.Address3;
                data.City = BasicInfoMstData.City;
                data.MaritalStatus = BasicInfoMstData.MaritalStatus;
                data.PIN = BasicInfoMstData.PIN;
                data.Country = BasicInfoMstData.Country;
                data.State = BasicInfoMstData.State;
                data.Occupation = BasicInfoMstData.Occupation;
                data.MobileNo = BasicInfoMstData.MobileNo;
                data.Email = BasicInfoMstData.Email;
                data.PatientRemarks = BasicInfoMstData.PatientRemarks;

                data.RoomNo = BasicInfoMstData.RoomNo;
                data.RoomTypes = BasicInfoMstData.RoomTypes;
                data.RoomAmount = BasicInfoMstData.RoomAmount;
                data.Ward = BasicInfoMstData.Ward;
                data.Floor = BasicInfoMstData.Floor;

                data.RgId = BasicInfoMstData.RgId;
                data.InPatientTransId = BasicInfoMstData.InPatientTransId;

                data.OutBaseData = BasicInfoMstData.OutBaseData;
                data.IdProof = BasicInfoMstData.IdProof;
                data.IdNo = BasicInfoMstData.IdNo;
                data.Balance = BasicInfoMstData.Balance;
            }
            return data;
        }
    }

}
