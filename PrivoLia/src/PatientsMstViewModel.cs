/*
 * Holds one patient master record in _patientsMstData and turns it into XML for saving, or copies
 * its personal and contact parts into separate objects. The caller normally first calls
 * EnteredPersonalInfoIsValid and EnterdContactInfoIsValid, then passes their results to
 * PatientsMstXElementData so that each section goes into the XML only when something in it was
 * filled in. ClearingValues resets the same shared record, after which those checks return false
 * again. Gender choices are loaded once, when the object is built.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class PatientsMstViewModel
    {
        /// <summary>
        /// The one record that every method here reads or writes; it is public, so a bound view can
        /// change it directly between calls.
        /// </summary>
        public PatientsMstData _patientsMstData;
        private ListHelper lh;
       
        /// <summary>
        /// Starts empty; nothing in this class fills it.
        /// </summary>
        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> GenderList;

        /// <summary>
        /// GenderList is fetched from lh only here, so a list changed later is not seen until a new
        /// view model is made.
        /// </summary>
        public PatientsMstViewModel()
        {
            _patientsMstData = new PatientsMstData();
            lh = new ListHelper();
            GenderList = lh.GetCommonMstDataList(MstTypeId.Gender);
            GroupList = new List<MstType>();
        }

        /// <summary>
        /// The flags decide which child elements follow the base element. For example, (true,
        /// false) gives Mst containing the base element and DoctorsPersonalInfo, with no contact
        /// element.
        /// </summary>
        public XElement PatientsMstXElementData(bool personalInfoIsValid, bool contactInfoIsValid)
        {
           
            XElement patientsMstXEle = new XElement("Mst");
            // The base data element is always added first, whatever the flags say.
            var xEle = lh.GetMasterDataXElement(_patientsMstData.BaseData);
            patientsMstXEle.Add(xEle);
            if (personalInfoIsValid)
            {
                var personalInfoXEle = GetPatientsPerInfoDataXEle();
                patientsMstXEle.Add(personalInfoXEle);
            }
            if (contactInfoIsValid)
            {
                var contactInfoXEle = GetPatientsConInfoDataXEle();
                patientsMstXEle.Add(contactInfoXEle);
            }
            return patientsMstXEle;
        }

        /// <summary>
        /// Builds a single DoctorsPersonalInfoData element whose attributes are the record's
        /// personal fields.
        /// </summary>
        private XElement GetPatientsPerInfoDataXEle()
        {
            var personalInfoXEle = new XElement("DoctorsPersonalInfo",
               new XElement("DoctorsPersonalInfoData",
                    new XAttribute("MenuItemId", _patientsMstData.BaseData.TypeId),
                    new XAttribute("TransId", _patientsMstData.BaseData.TypeId),
                    new XAttribute("MstId", _patientsMstData.BaseData.Id),
                    new XAttribute("Gender", _patientsMstData.PatientsPersonalInfoMstData.Gender.Id),
                    new XAttribute("DOB", _patientsMstData.PatientsPersonalInfoMstData.DateAsyyyyMMdd),
                    new XAttribute("Age", _patientsMstData.PatientsPersonalInfoMstData.Age),
                    new XAttribute("SonOf", _patientsMstData.PatientsPersonalInfoMstData.SonOf),
                    new XAttribute("Nationality", _patientsMstData.PatientsPersonalInfoMstData.Nationality),
                    new XAttribute("Religion", _patientsMstData.PatientsPersonalInfoMstData.Religion),
                    new XAttribute("PANNo", _patientsMstData.PatientsPersonalInfoMstData.PANNo),
                    new XAttribute("PassportNo", _patientsMstData.PatientsPersonalInfoMstData.PassportNo),
                    new XAttribute("AadharCardNo", _patientsMstData.PatientsPersonalInfoMstData.AadharCardNo),
                    new XAttribute("DOM", string.Empty)
                ));
            return personalInfoXEle;
        }

        /// <summary>
        /// Builds the contact section in the same shape as the personal one, keyed by the same
        /// three ids.
        /// </summary>
        private XElement GetPatientsConInfoDataXEle()
        {
            
            var contactInfoXEle = new XElement("DoctorsContactInfo",
                new XElement("DoctorsContactInfoData",
                    new XAttribute("MenuItemId", _patientsMstData.BaseData.TypeId),
                    new XAttribute("TransId", _patientsMstData.BaseData.TypeId),
                    new XAttribute("MstId", _patientsMstData.BaseData.Id),
                    new XAttribute("Address1", _patientsMstData.PatientsContactInfoMstData.Address1),
                    new XAttribute("Address2", _patientsMstData.PatientsContactInfoMstData.Address2),
                    new XAttribute("Address3", _patientsMstData.PatientsContactInfoMstData.Address3),
                    new XAttribute("City", _patientsMstData.PatientsContactInfoMstData.City),
                    new XAttribute("State", _patientsMstData.PatientsContactInfoMstData.State),
                    new XAttribute("PIN", _patientsMstData.PatientsContactInfoMstData.PIN),
                    new XAttribute("Country", _patientsMstData.PatientsContactInfoMstData.Country),
                    new XAttribute("ResidenceNo", _patientsMstData.PatientsContactInfoMstData.ResidenceNo),
                    new XAttribute("OfficeNo", _patientsMstData.PatientsContactInfoMstData.OfficeNo),
                    new XAttribute("MobileNo", _patientsMstData.PatientsContactInfoMstData.MobileNo),
                    new XAttribute("Email", _patientsMstData.PatientsContactInfoMstData.Email),
                    new XAttribute("ContactPerson", string.Empty),
                    new XAttribute("AltMobileNo", string.Empty),
                    new XAttribute("AltEmail",string.Empty)
                ));

            return contactInfoXEle;
        }

        /// <summary>
        /// Returns true as soon as any personal field holds a value. A gender Id above zero, a
        /// positive age or any non-empty string is enough.
        /// </summary>
        public bool EnteredPersonalInfoIsValid()
        {
            // DOB counts only when it is later than the current time. A DOB reset by clearing is
            // not later than the time of any later check, so it does not count.
            if (_patientsMstData.PatientsPersonalInfoMstData.Gender.Id > 0 || _patientsMstData.PatientsPersonalInfoMstData.DOB > DateTime.Now ||
                _patientsMstData.PatientsPersonalInfoMstData.Age > 0 || !string.IsNullOrEmpty(_patientsMstData.PatientsPersonalInfoMstData.SonOf) ||
                !string.IsNullOrEmpty(_patientsMstData.PatientsPersonalInfoMstData.Nationality) || !string.IsNullOrEmpty(_patientsMstData.PatientsPersonalInfoMstData.Religion) ||
                !string.IsNullOrEmpty(_patientsMstData.PatientsPersonalInfoMstData.PANNo) || !string.IsNullOrEmpty(_patientsMstData.PatientsPersonalInfoMstData.PassportNo) ||
                !string.IsNullOrEmpty(_patientsMstData.PatientsPersonalInfoMstData.AadharCardNo))
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Returns true if any one of the eleven contact strings is non-empty, and false when all
        /// are null or empty.
        /// </summary>
        public bool EnterdContactInfoIsValid()
        {
            if (!string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.Address1) || !string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.Address2) ||
                !string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.Address3) || !string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.City) ||
                !string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.State) || !string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.PIN) ||
                !string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.Country) || !string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.ResidenceNo) ||
                !string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.OfficeNo) || !string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.MobileNo) ||
                !string.IsNullOrEmpty(_patientsMstData.PatientsContactInfoMstData.Email))
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Fills a new DoctorsPersonalInfoMstData from the record one field at a time.
        /// DateAsyyyyMMdd is not assigned here.
        /// </summary>
        public DoctorsPersonalInfoMstData GetPatientsPersonalInfoData()
        {
            var patientsPersonal = new DoctorsPersonalInfoMstData();
            patientsPersonal.Gender = _patientsMstData.PatientsPersonalInfoMstData.Gender;
            patientsPersonal.DOB = _patientsMstData.PatientsPersonalInfoMstData.DOB;
            patientsPersonal.Age = _patientsMstData.PatientsPersonalInfoMstData.Age;
            patientsPersonal.SonOf = _patientsMstData.PatientsPersonalInfoMstData.SonOf;
            patientsPersonal.Nationality = _patientsMstData.PatientsPersonalInfoMstData.Nationality;
            patientsPersonal.Religion = _patientsMstData.PatientsPersonalInfoMstData.Religion;
            patientsPersonal.PANNo = _patientsMstData.PatientsPersonalInfoMstData.PANNo;
            patientsPersonal.PassportNo = _patientsMstData.PatientsPersonalInfoMstData.PassportNo;
            patientsPersonal.AadharCardNo = _patientsMstData.PatientsPersonalInfoMstData.AadharCardNo;
            return patientsPersonal;
        }

        /// <summary>
        /// Copies the eleven contact fields the same way into a new DoctorsContactInfoMstData.
        /// </summary>
        public DoctorsContactInfoMstData GetPatientsContactInfoData()
        {
            var patientsContact = new DoctorsContactInfoMstData();
            patientsContact.Address1 = _patientsMstData.PatientsContactInfoMstData.Address1;
            patientsContact.Address2 = _patientsMstData.PatientsContactInfoMstData.Address2;
            patientsContact.Address3 = _patientsMstData.PatientsContactInfoMstData.Address3;
            patientsContact.City = _patientsMstData.PatientsContactInfoMstData.City;
            patientsContact.State = _patientsMstData.PatientsContactInfoMstData.State;
            patientsContact.PIN = _patientsMstData.PatientsContactInfoMstData.PIN;
            patientsContact.Country = _patientsMstData.PatientsContactInfoMstData.Country;
            patientsContact.ResidenceNo = _patientsMstData.PatientsContactInfoMstData.ResidenceNo;
            patientsContact.OfficeNo = _patientsMstData.PatientsContactInfoMstData.OfficeNo;
            patientsContact.MobileNo = _patientsMstData.PatientsContactInfoMstData.MobileNo;
            patientsContact.Email = _patientsMstData.PatientsContactInfoMstData.Email;
            return patientsContact;
        }

        /// <summary>
        /// Clears the base fields, then both sections, so the record is ready for a new entry.
        /// </summary>
        public void ClearingValues()
        {
            _patientsMstData.BaseData.Name = string.Empty;
            // Group is set to null, while the other base strings become empty rather than null.
            _patientsMstData.BaseData.Group = null;
            _patientsMstData.BaseData.Code = string.Empty;
            _patientsMstData.BaseData.Description = string.Empty;
            PatientsPersonalInfoMstDataClearing();
            PatientsContactInfoMstDataClearing();

        }
        /// <summary>
        /// Strings are reset to string.Empty rather than null, which keeps them usable as
        /// XAttribute values.
        /// </summary>
        private void PatientsPersonalInfoMstDataClearing()
        {
            _patientsMstData.PatientsPersonalInfoMstData.Gender = null;
            // DOB is set to the time of clearing, not to a blank date.
            _patientsMstData.PatientsPersonalInfoMstData.DOB = DateTime.Now;
            _patientsMstData.PatientsPersonalInfoMstData.Age = 0;
            _patientsMstData.PatientsPersonalInfoMstData.SonOf = string.Empty;
            _patientsMstData.PatientsPersonalInfoMstData.Nationality = string.Empty;
            _patientsMstData.PatientsPersonalInfoMstData.Religion = string.Empty;
            _patientsMstData.PatientsPersonalInfoMstData.PANNo = string.Empty;
            _patientsMstData.PatientsPersonalInfoMstData.PassportNo = string.Empty;
            _patientsMstData.PatientsPersonalInfoMstData.AadharCardNo = string.Empty;
        }
        /// <summary>
        /// Resets every contact string through patientsContactInfoMstData, so a later
        /// EnterdContactInfoIsValid returns false.
        /// </summary>
        private void PatientsContactInfoMstDataClearing()
        {
            _patientsMstData.patientsContactInfoMstData.Address1 = string.Empty;
            _patientsMstData.patientsContactInfoMstData.Address2 = string.Empty;
            _patientsMstData.patientsContactInfoMstData.Address3 = string.Empty;
            _patientsMstData.patientsContactInfoMstData.City = string.Empty;
            _patientsMstData.patientsContactInfoMstData.State = string.Empty;
            _patientsMstData.patientsContactInfoMstData.PIN = string.Empty;
            _patientsMstData.patientsContactInfoMstData.Country = string.Empty;
            _patientsMstData.patientsContactInfoMstData.ResidenceNo = string.Empty;
            _patientsMstData.patientsContactInfoMstData.OfficeNo = string.Empty;
            _patientsMstData.patientsContactInfoMstData.MobileNo = string.Empty;
            _patientsMstData.patientsContactInfoMstData.Email = string.Empty;
        }
    }
}
