/*
 * Holds one outpatient consultation entry and converts it to and from XML. The builder methods
 * read _headerData, _mstData, _menuItemId and _transId, and each one wraps a record in a named
 * container element such as Header/HeaderData or AppointmentsHeader/AppointmentsHeaderData.
 * FillValuesOfTheTransactionForTheEditedVoucherNo goes the other way. It walks a loaded XML tree
 * and passes each recognised element to a private filler, which writes values back into
 * _headerData and looks stored ids up in the lists loaded by the constructor. HeaderValidation
 * checks the required fields before saving, and ClearingHeaderValues resets the patient fields so
 * the next entry can start.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Every field is public, and callers read or set them directly. The builders and the fillers
    /// share the single _headerData object, so a load fills the same object that later builds read
    /// from.
    /// </summary>
    public class OPViewModel
    {
        #region Public Variables Decalartion
        /// <summary>
        /// _menuItemId and _transId are copied into every transaction element the builders produce.
        /// _transId is 0 after construction and takes the loaded TransId only when HeaderData is
        /// filled in edit mode.
        /// </summary>
        public int _menuItemId;
        public Int64 _transId;
        public Int64 _pendingId = 0;
        /// <summary>
        /// _mstData supplies Id, Code, Description, Inactive, GroupId and RoleId to
        /// MasterXElementData. Its Id is also written as MstId in the photo, appointment-header and
        /// patient-info elements.
        /// </summary>
        public CommonMstData _mstData;
        /// <summary>
        /// _headerData is the working record. The builders read it, the fillers write it,
        /// HeaderValidation checks it and ClearingHeaderValues resets its patient fields.
        /// </summary>
        public OPHeaderData _headerData;
        public ObservableCollection<AppPatientsBodyData> _patbodyDataSource;
        public ObservableCollection<OPBodyData> _bodyDataSource;
        public ObservableCollection<OPBodyData> _reviewedPatientsBodySource;
        public OPBodyData _summaryData;
        /// <summary>
        /// These lists back the id lookups done during loading. Each filler takes the first entry
        /// whose Id equals the stored id, so a stored id that is missing from its list cannot be
        /// resolved.
        /// </summary>
        public List<CommonMstData> BranchList, SpecializationList, AllDoctorList, DoctorList, DiseaseList, GenderList;
        /// <summary>
        /// GetPatientGroupList is the list in which PatientGroupFillingValues resolves a stored
        /// ParentId back to a group object.
        /// </summary>
        public List<MstType> GetPatientGroupList;
        public List<CommonMstData> SpecializationDoctorsList;
        private ListHelper lh;
        #endregion

        #region Constructor -used to initialize all the Global Variables
        /// <summary>
        /// The lookup lists come from ListHelper, keyed by Consultation and MstOptions values.
        /// BranchList is not assigned here, so it has to be set before a HeaderData element is
        /// loaded, because HeaderFillingValues looks the branch up in it.
        /// </summary>
        public OPViewModel()
        {
            _transId = 0;
            lh = new ListHelper();
            _summaryData = new OPBodyData();
            _headerData = new OPHeaderData();
            _bodyDataSource = new ObservableCollection<OPBodyData>();
            _patbodyDataSource = new ObservableCollection<AppPatientsBodyData>();
            _reviewedPatientsBodySource = new ObservableCollection<OPBodyData>();
            AllDoctorList = new List<CommonMstData>();
            DoctorList = new List<CommonMstData>();
            SpecializationList = lh.GetCommonMstDataList(Consultation.Specialization);
            DiseaseList = lh.GetCommonMstDataList(Consultation.Disease);
            GenderList = lh.GetCommonMstDataList(MstOptions.Gender);
            DoctorList = lh.GetCommonMstDataList(Consultation.Doctor);
            _mstData = new CommonMstData();
            GetPatientGroupList = new List<MstType>();
            GetPatientGroupList = lh.GetGroupList(Consultation.PatientGroup);
            SpecializationDoctorsList = new List<CommonMstData>();
        }
        #endregion

        #region Getting MstXElementData
        /// <summary>
        /// Gets the Xelement data of Appointments Info
        /// </summary>
        /// <returns></returns>
        public XElement MasterXElementData()
        {
            // The creation stamp uses the local clock. It is split into a hyphen-separated date
            // string (four-digit year, two-digit month and day) and a 24-hour time string, and
            // these go into separate attributes.
            string todayDateTime = DateTime.Now.ToString("yyyy-MM-dd");
            string currentTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            // TypeId is the same Consultation.PatientGroup key the constructor used to load
            // GetPatientGroupList. ParentId carries the selected group's Id, which
            // PatientGroupFillingValues reads back on load. FirstName, Code and Description are
            // trimmed, so none of them may be null, and _headerData.Group must be selected.
            var mstXml = new XElement("MstData",
                   new XAttribute("MstId", _mstData.Id),
                   new XAttribute("Name", _headerData.FirstName.Trim()),
                   new XAttribute("TypeId", Convert.ToInt32(Consultation.PatientGroup)),
                   new XAttribute("ParentId", _headerData.Group.Id),
                   new XAttribute("Code", _mstData.Code.Trim()),
                   new XAttribute("Description", _mstData.Description.Trim()),
                   new XAttribute("Inactive", _mstData.Inactive),
                   new XAttribute("GroupId", _mstData.GroupId),
                   new XAttribute("RoleId", _mstData.RoleId),
                   new XAttribute("UserId", LoginUserSession._userId),
                   new XAttribute("CreatedDate", todayDateTime),
                   new XAttribute("CreatedTime", currentTime)
                   );
            return mstXml;
        }
        #endregion

        #region Preparing Photo Xelement Data
        /// <summary>
        /// Preparing Photo XElement Data
        /// </summary>
        /// <returns></returns>
        public XElement PreparePhotoDataXElement()
        {
            // When no image is chosen, an empty Photo element is returned, so callers get the
            // container even when it has no PhotoData child.
            string fullPath = string.Empty;
            XElement PhotoDataEle = new XElement("Photo");
            if (!string.IsNullOrEmpty(_headerData.ImagePath))
            {
                string startUp = AppDomain.CurrentDomain.BaseDirectory;
                // The path is made relative by removing as many leading characters as the base
                // directory has, so ImagePath must start with that directory. Example: base
                // C:\App\ and ImagePath C:\App\Photos\a.jpg store Photos\a.jpg. A path shorter
                // than the base makes Remove throw ArgumentOutOfRangeException.
                fullPath = _headerData.ImagePath.Remove(0, startUp.Length);
                // Only the relative path is stored, and the Photo attribute itself is written
                // empty. ImageFilling prepends the base directory again when the record is loaded.
                var PhotoXml = new XElement("PhotoData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("MstId", _mstData.Id),
                            new XAttribute("PhotoPath", fullPath),
                            new XAttribute("Photo", "")
                            );
                PhotoDataEle.Add(PhotoXml);
            }
            return PhotoDataEle;
        }

        #endregion

        #region Preparing Header Xelement Data
        /// <summary>
        /// Prepares Header Value as Xelemnet
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElement()
        {
            XElement masterEle = new XElement("Header");
            // Only MenuItemId, TransId, Date and BranchId come from state. Every other attribute
            // is a fixed zero, an empty string or the session default date. HeaderFillingValues
            // reads back only TransId, Date and BranchId from this element.
            var masterXml = new XElement("HeaderData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                  new XAttribute("DueDate", LoginUserSession._defaultDate),
                  new XAttribute("BranchId", _headerData.Branch.Id),
                  new XAttribute("LocationId", 0),
                  new XAttribute("WarehouseId", 0),
                  new XAttribute("AccountId", 0),
                  new XAttribute("ContraAccountId", 0),
                  new XAttribute("VATAccountId", 0),
                  new XAttribute("RoundoffAccountId", 0),
                  new XAttribute("TaxTypeId", 0),
                  new XAttribute("PriceListId", 0),
                  new XAttribute("AgentId", 0),
                  new XAttribute("TransporterId", 0),
                  new XAttribute("VoucherTypeId", 0),
                  new XAttribute("ExecutiveId", 0),
                  new XAttribute("DepartmentId", 0),
                  new XAttribute("DivisionId", 0),
                  new XAttribute("ProjectId", 0),
                  new XAttribute("ProfitCentreId", 0),
                  new XAttribute("CostCentreId", 0),
                  new XAttribute("AreaId", 0),
                  new XAttribute("BeatId", 0),
                  new XAttribute("RouteId", 0),
                  new XAttribute("OrderVNoId", 0),
                  new XAttribute("MRVNoId", 0),
                  new XAttribute("RefBillNo", string.Empty),
                  new XAttribute("RefBillDate", LoginUserSession._defaultDate),
                  new XAttribute("LRNo", string.Empty),
                  new XAttribute("LRDate", LoginUserSession._defaultDate),
                  new XAttribute("Remarks", string.Empty),
                  new XAttribute("CSTAccountId", 0),
                  new XAttribute("TaxClassId", 0),
                  new XAttribute("ServiceTaxAccountId", 0),
                  new XAttribute("BEDAccountId", 0),
                  new XAttribute("EdCessAccountId", 0),
                  new XAttribute("SHEdCessAccountId", 0),
                  new XAttribute("Broker", string.Empty),
                  new XAttribute("Waybill", string.Empty),
                  new XAttribute("Vehicle", string.Empty),
                  new XAttribute("Driver", string.Empty),
                  new XAttribute("CurrencyId", 0),
                  new XAttribute("ExchangeRateTypeId", 0),
                  new XAttribute("ExchangeRate", 0m),
                  new XAttribute("BinId", 0),
                  new XAttribute("BRSStatus", string.Empty),
                  new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                  );
            masterEle.Add(masterXml);
            return masterEle;
        }
        #endregion

        #region Preparing Data of AppointmentsHeader with xelement
        /// <summary>
        ///Preparing Current Working Properties value with xelement for AppointmentsHeader
        /// </summary>
        /// <returns></returns>
        public XElement GetAppointmentsHeaderDataXElement()
        {
            XElement masterEle = new XElement("AppointmentsHeader");
            // When nothing is selected, SpecializationId and DiseaseId fall back to 0.
            // AppointmentsHeaderFillingValues skips ids of 0 or less, so an unset choice stays
            // unset on reload. Doctor has no fallback and must be selected. AppointmentDate is the
            // clock at build time, not the header date, and Remarks carries ProblemDescription.
            var masterXml = new XElement("AppointmentsHeaderData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("MstId", _mstData.Id),
                  new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                  new XAttribute("BranchId", _headerData.Branch.Id),
                  new XAttribute("SpecializationId", _headerData.Specialization != null ? _headerData.Specialization.Id : 0),
                  new XAttribute("DoctorId", _headerData.Doctor.Id),
                  new XAttribute("DiseaseId", _headerData.Disease != null ? _headerData.Disease.Id : 0),
                  new XAttribute("AppointmentDate", DateTime.Now),
                  new XAttribute("AppointmentTime", string.Empty),
                  new XAttribute("Remarks",_headerData.ProblemDescription)
                  );
            masterEle.Add(masterXml);
            return masterEle;
        }
        #endregion

        #region Preparing Data of AppPatientInfoHeaderXml with xelement
        /// <summary>
        /// Preparing Currrent working Properties value with xelement for AppPatientInfoHeader
        /// </summary>
        /// <returns></returns>
        public XElement GetAppPatientInfoHeaderDataXElement()
        {
            XElement masterEle = new XElement("AppPatientInfoHeader");
            // Writes the patient's identity, personal and contact fields. OPRegNo falls back to an
            // empty string because ClearingHeaderValues sets it to null. Gender has no fallback,
            // so reading its Id needs a selected gender. DOM is stamped with the current time when
            // the element is built.
            var masterXml = new XElement("AppPatientInfoHeaderData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("MstId", _mstData.Id),
                  new XAttribute("FirstName", _headerData.FirstName),
                  new XAttribute("LastName", _headerData.LastName),
                  new XAttribute("Gender", _headerData.Gender.Id),
                  new XAttribute("DOB", _headerData.DOBAsyyyyMMdd),
                  new XAttribute("Age", _headerData.Age),
                  new XAttribute("SonOf", _headerData.SonOf),
                  new XAttribute("Nationality", _headerData.Nationality),
                  new XAttribute("Religion", _headerData.Religion),
                  new XAttribute("PANNo", _headerData.PANNo),
                  new XAttribute("PassportNo", _headerData.PassportNo),
                  new XAttribute("AadharCardNo", _headerData.AadharCardNo),
                  new XAttribute("Address1", _headerData.Address1),
                  new XAttribute("Address2", _headerData.Address2),
                  new XAttribute("City", _headerData.City),
                  new XAttribute("PIN", _headerData.PIN),
                  new XAttribute("MobileNo", _headerData.MobileNo),
                  new XAttribute("OfficeNo", _headerData.OfficeNo),
                  new XAttribute("ResidenceNo", _headerData.ResidenceNo),
                  new XAttribute("ContactPerson", string.Empty),
                  new XAttribute("Email", _headerData.Email),
                  new XAttribute("Address3", _headerData.Address3),
                  new XAttribute("State", _headerData.State),
                  new XAttribute("Country", _headerData.Country),
                  new XAttribute("OPRegNo", _headerData.OPRegNo ?? string.Empty),
                  new XAttribute("Notes", string.Empty),
                  new XAttribute("Remarks", string.Empty),
                  new XAttribute("DOM", DateTime.Now),
                new XAttribute("AltMobileNo", string.Empty),
                new XAttribute("AltEmail", string.Empty)
                );
            masterEle.Add(masterXml);
            return masterEle;
        }
        #endregion

        #region Preparing Data of AppointmentsDataXml with xelement
        /// <summary>
        /// Preparing Current Working Properties value with xelement for AppointmentsData
        /// </summary>
        /// <returns></returns>
        public XElement GetAppointmentsDataXElement()
        {
            XElement masterEle = new XElement("Appointments");
            // Flattens the appointment and patient fields into one AppointmentsData record.
            // AppointmentId is always 0 and AppointmentDate is the clock at build time.
            // Specialization, Disease and OPRegNo get the same null fallbacks as the other
            // builders, while Branch, Gender and Doctor must be set.
            var masterXml = new XElement("AppointmentsData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("AppointmentId", 0),
                  new XAttribute("FirstName", _headerData.FirstName),
                  new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                  new XAttribute("BranchId", _headerData.Branch.Id),
                  new XAttribute("SpecializationId", _headerData.Specialization != null ? _headerData.Specialization.Id : 0),
                  new XAttribute("DiseaseId", _headerData.Disease != null ? _headerData.Disease.Id : 0),
                  new XAttribute("LastName", _headerData.LastName),
                  new XAttribute("Gender", _headerData.Gender.Id),
                  new XAttribute("DOB", _headerData.DOBAsyyyyMMdd),
                  new XAttribute("Age", _headerData.Age),
                  new XAttribute("SonOf", _headerData.SonOf),
                  new XAttribute("Nationality", _headerData.Nationality),
                  new XAttribute("Religion", _headerData.Religion),
                  new XAttribute("PANNo", _headerData.PANNo),
                  new XAttribute("PassportNo", _headerData.PassportNo),
                  new XAttribute("AadharCardNo", _headerData.AadharCardNo),
                  new XAttribute("Address1", _headerData.Address1),
                  new XAttribute("Address2", _headerData.Address2),
                  new XAttribute("City", _headerData.City),
                  new XAttribute("PIN", _headerData.PIN),
                  new XAttribute("MobileNo", _headerData.MobileNo),
                  new XAttribute("OfficeNo", _headerData.OfficeNo),
                  new XAttribute("ResidenceNo", _headerData.ResidenceNo),
                  new XAttribute("ContactPerson", string.Empty),
                  new XAttribute("Email", _headerData.Email),
                  new XAttribute("Address3", _headerData.Address3),
                  new XAttribute("State", _headerData.State),
                  new XAttribute("Country", _headerData.Country),
                  new XAttribute("OPRegNo", _headerData.OPRegNo ?? string.Empty),
                  new XAttribute("DoctorId", _headerData.Doctor.Id),
                  new XAttribute("AppointmentDate", DateTime.Now),
                  new XAttribute("AppointmentTime", string.Empty),
                new XAttribute("Notes", string.Empty)
                  );
            masterEle.Add(masterXml);
            return masterEle;
        }
        #endregion
         
        #region Checking header mandatory values
        /// <summary>
        /// Checking header mandatory values
        /// </summary>
        /// <returns></returns>
        public bool HeaderValidation()
        {
            // The first test requires a non-empty date string, non-null Branch, Doctor, Gender and
            // Group, a non-empty FirstName and a non-zero Age. Specialization and Disease are
            // optional, because the builders write 0 for them when they are missing.
            if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch != null && _headerData.Doctor != null
                && !String.IsNullOrEmpty(_headerData.FirstName) &&  _headerData.Gender != null
                && _headerData.Age != 0 && _headerData.Group != null)
            {
                // Each selected item must also carry a positive Id. For example, a Branch object
                // with Id 0 passes the null check but fails here, so the method returns false. A
                // negative Age still passes, because the first test only rejects 0.
                if (_headerData.Branch.Id > 0 && _headerData.Doctor.Id > 0 && _headerData.Gender.Id > 0 && _headerData.Group.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion 

        #region Preparing the filter Xml XElement data
        /// <summary>
        /// Preparing the filter Xml XElement data
        /// </summary>
        /// <returns></returns>
        public XElement GetFilterXElement()
        {
            // The filter carries only the header date string and the selected doctor's Id, so
            // Doctor must be set before this is called.
            var masterEle = new XElement("Header",
                new XElement("HeaderData", new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DoctorId", _headerData.Doctor.Id))
                );
            return masterEle;
        }
        #endregion
         
        #region Getting the AppointmentsHeader and AppPatientInfoHeader values
        /// <summary>
        /// Gettting the AppointmentsHeader and AppPatientInfoHeader values
        /// </summary>
        /// <param name="editedDataXEle"></param>
        /// <param name="p"></param>
        /// <param name="editMode"></param>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool p, bool editMode)
        {
            // Walks three levels below the root and branches on the name of each third-level
            // element. The Mst case tests the second-level parent instead. Because it comes last
            // in the chain, it runs only for children whose own names matched none of the earlier
            // cases. In that case PatientGroupFillingValues rescans the whole Mst element once for
            // each such child.
            foreach (XElement xmlGrp in editedDataXEle.Elements())
            {
                foreach (var xmlGrpdata in xmlGrp.Elements())
                {
                    foreach (var xmlData in xmlGrpdata.Elements())
                    {
                        #region Getting Header Data
                        if (xmlData.Name.ToString() == "HeaderData")
                        {
                            // editMode decides whether the loaded TransId is kept or reset to 0.
                            HeaderFillingValues(xmlData, editMode);
                        }
                        #endregion
                        #region Getting AppointmentsHeader info
                        else if (xmlData.Name.ToString() == "AppointmentsHeaderData")
                        {
                            AppointmentsHeaderFillingValues(xmlData);
                        }
                        #endregion
                        #region Getting AppPatientInfoHeader info
                        else if (xmlData.Name.ToString() == "AppPatientInfoHeaderData")
                        {
                            AppPatientInfoHeaderFillingValues(xmlData);
                        }
                        #endregion
                        #region Getting Personal Info
                        else if (xmlData.Name.ToString() == "PersonalInfoData")
                        {
                            PersonalInfoHeaderFillingValues(xmlData);
                        }
                        #endregion
                        #region Getting Address Info
                        else if (xmlData.Name.ToString() == "AddressInfoData")
                        {
                            AddressInfoHeaderFillingValues(xmlData);
                        }
                        #endregion
                        #region Getting Image Info
                        else if (xmlData.Name.ToString() == "PhotoData")
                        {
                            ImageFilling(xmlData);
                        }
                        #endregion
                        #region Getting Patient Group Info
                        else if (xmlGrpdata.Name.ToString() == "Mst")
                        {
                            PatientGroupFillingValues(xmlGrpdata, editMode);
                        }
                        #endregion
                    }
                }
            }
        }
        #endregion

        #region Patient Group filling values
        /// <summary>
        /// Patient Group filling values
        /// </summary>
        /// <param name="headerXEle"></param>
        /// <param name="editMode"></param>
        private void PatientGroupFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xmlele in headerXEle.Elements())
            {
                // Each child overwrites Group, so the ParentId of the last child wins. ParentId
                // holds the value MasterXElementData wrote from the selected group's Id.
                long ParentId = Convert.ToInt64(xmlele.Attribute("ParentId").Value);                 
                _headerData.Group = new ListHelper().GetMstTypeDataByGivenList(ParentId, GetPatientGroupList);
            }
        }
        #endregion

        #region Image Filling
        private void ImageFilling(XElement appHeaderXEle)
        {
            // Reverses the relative path stored by PreparePhotoDataXElement by prepending the
            // current base directory, so the result depends on where the application runs at load
            // time.
            _headerData.ImagePath = AppDomain.CurrentDomain.BaseDirectory + appHeaderXEle.Attribute("PhotoPath").Value;
        }
        #endregion

        #region Filling the Header Values
        /// <summary>
        /// Gettting the HeaderData info
        /// </summary>
        /// <param name="headerXEle"></param>
        /// <param name="editMode"></param>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // In edit mode the loaded TransId is kept, so later builders write the existing
            // transaction id. Otherwise it is reset to 0, the value the constructor sets.
            if (editMode)
            {
                _transId = Convert.ToInt64(headerXEle.Attribute("TransId").Value);
            }
            else
            {
                _transId = 0;
            }
            _headerData.Date = Convert.ToDateTime(headerXEle.Attribute("Date").Value);
            // Takes the first branch whose Id matches. ToList()[0] throws
            // ArgumentOutOfRangeException when nothing matches, so the stored BranchId must exist
            // in BranchList.
            _headerData.Branch = BranchList.Where(x => x.Id.Equals(Convert.ToInt64(headerXEle.Attribute("BranchId").Value))).ToList()[0];
        }
        #endregion

        #region Filling the AppointmentsHeader Values
        /// <summary>
        /// Gettting the AppointmentsHeader info
        /// </summary>
        /// <param name="appHeaderXEle"></param>
        private void AppointmentsHeaderFillingValues(XElement appHeaderXEle)
        {
            long SpecializationId = Convert.ToInt64(appHeaderXEle.Attribute("SpecializationId").Value);
            // Only positive ids are resolved. A 0, which the builders write for no selection,
            // leaves the current value untouched. For example, Specialization stays null after
            // ClearingHeaderValues, but stays at an earlier choice if one was already set.
            if (SpecializationId > 0)
            {
                _headerData.Specialization = SpecializationList.Where(x => x.Id.Equals(Convert.ToInt64(appHeaderXEle.Attribute("SpecializationId").Value))).ToList()[0];
            }
            long doctorId = Convert.ToInt64(appHeaderXEle.Attribute("DoctorId").Value);
            if (doctorId > 0)
            {
                // The doctor must be present in DoctorList, the Consultation.Doctor list loaded by
                // the constructor. Neither AllDoctorList nor SpecializationDoctorsList is
                // searched.
                _headerData.Doctor = DoctorList.Where(x => x.Id.Equals(doctorId)).ToList()[0];
            }
            long diseaseId = Convert.ToInt64(appHeaderXEle.Attribute("DiseaseId").Value);
            if (diseaseId > 0)
            {
                _headerData.Disease = DiseaseList.Where(x => x.Id.Equals(diseaseId)).ToList()[0];
            }
            // Remarks holds the problem description that GetAppointmentsHeaderDataXElement wrote.
            _headerData.ProblemDescription = appHeaderXEle.Attribute("Remarks").Value;
        }
        #endregion

        #region Filling the AppPatientInfoHeader Values
        /// <summary>
        /// Gettting the AppPatientInfoHeaderData info
        /// </summary>
        /// <param name="apppatHeaderXEle"></param>
        private void AppPatientInfoHeaderFillingValues(XElement apppatHeaderXEle)
        {
            // Only the names and the registration number are taken from this element. Gender,
            // birth date and contact fields come from PersonalInfoData and AddressInfoData, and an
            // empty OPRegNo attribute gives an empty string, not null.
            _headerData.FirstName = apppatHeaderXEle.Attribute("FirstName").Value;
            _headerData.LastName = apppatHeaderXEle.Attribute("LastName").Value;
            _headerData.OPRegNo = apppatHeaderXEle.Attribute("OPRegNo").Value;
        }

        #endregion

        #region Filling the PersonalInfoHeaderFillingValues Values
        /// <summary>
        /// Gettting the PersonalInfoHeaderData info
        /// </summary>
        /// <param name="personalHeaderXEle"></param>
        private void PersonalInfoHeaderFillingValues(XElement personalHeaderXEle)
        {
            // A gender id of 0 leaves Gender unchanged. If it is still null, HeaderValidation
            // rejects the entry.
            long genderId = Convert.ToInt64(personalHeaderXEle.Attribute("Gender").Value);
            if (genderId > 0)
            {
                _headerData.Gender = GenderList.Where(x => x.Id.Equals(genderId)).ToList()[0];
            }
            // DOB and Age are parsed independently, so Age is not recomputed from DOB. A stored
            // Age of 0 makes HeaderValidation fail.
            _headerData.DOB = Convert.ToDateTime(personalHeaderXEle.Attribute("DOB").Value);
            _headerData.Age = Convert.ToInt32(personalHeaderXEle.Attribute("Age").Value);
            _headerData.SonOf = personalHeaderXEle.Attribute("SonOf").Value;
            _headerData.Nationality = personalHeaderXEle.Attribute("Nationality").Value;
            _headerData.Religion = personalHeaderXEle.Attribute("Religion").Value;
            _headerData.PANNo = personalHeaderXEle.Attribute("PANNo").Value;
            _headerData.PassportNo = personalHeaderXEle.Attribute("PassportNo").Value;
            _headerData.AadharCardNo = personalHeaderXEle.Attribute("AadharCardNo").Value;
        }

        #endregion

        #region Filling the AddressInfoHeaderFillingValues Values
        /// <summary>
        /// Gettting the AddressHeaderData info
        /// </summary>
        /// <param name="addressHeaderXEle"></param>
        private void AddressInfoHeaderFillingValues(XElement addressHeaderXEle)
        {
            // Every attribute listed here must be present. A missing one makes Attribute return
            // null, and reading Value from it throws.
            _headerData.Address1 = addressHeaderXEle.Attribute("Address1").Value;
            _headerData.Address2 = addressHeaderXEle.Attribute("Address2").Value;
            _headerData.Address3 = addressHeaderXEle.Attribute("Address3").Value;
            _headerData.City = addressHeaderXEle.Attribute("City").Value;
            _headerData.PIN = addressHeaderXEle.Attribute("PIN").Value;
            _headerData.Country = addressHeaderXEle.Attribute("Country").Value;
            _headerData.MobileNo = addressHeaderXEle.Attribute("MobileNo").Value;
            _headerData.OfficeNo = addressHeaderXEle.Attribute("OfficeNo").Value;
            _headerData.ResidenceNo = addressHeaderXEle.Attribute("ResidenceNo").Value;
            _headerData.Email = addressHeaderXEle.Attribute("Email").Value;
            _headerData.State = addressHeaderXEle.Attribute("State").Value;
        }
        #endregion


        #region Clearing the header values after successfully saving
        /// <summary>
        /// Clearing the header values after successfully saving
        /// </summary>
        public void ClearingHeaderValues()
        {
            // OPRegNo, Specialization, Disease and Gender become null; Gender must be chosen
            // again before the builders that read its Id, and before validation, which checks
            // Gender.
            _headerData.OPRegNo = null;
            _headerData.Specialization = null;
            _headerData.Disease = null;
            _headerData.FirstName = string.Empty;
            _headerData.LastName = string.Empty;
            _headerData.Gender = null;
            // DOB is reset to the current time rather than left empty. Age goes to 0, so
            // validation fails until a new age is entered.
            _headerData.DOB = DateTime.Now;
            _headerData.Age = 0;
            _headerData.SonOf = string.Empty;
            _headerData.Nationality = string.Empty;
            _headerData.Religion = string.Empty;
            _headerData.PANNo = string.Empty;
            _headerData.PassportNo = string.Empty;
            _headerData.AadharCardNo = string.Empty;
            _headerData.Address1 = string.Empty;
            _headerData.Address2 = string.Empty;
            _headerData.Address3 = string.Empty;
            _headerData.City = string.Empty;
            _headerData.State = string.Empty;
            _headerData.Country = string.Empty;
            _headerData.PIN = string.Empty;
            _headerData.OfficeNo = string.Empty;
            _headerData.ResidenceNo = string.Empty;
            _headerData.MobileNo = string.Empty;
            _headerData.Email = string.Empty;
            // Branch, Date, Doctor and Group are left as they were, along with _transId and
            // _mstData, so the next entry starts with the same selections and transaction id.
            _headerData.ImagePath = string.Empty;
            _headerData.ProblemDescription = string.Empty;
              
        }
        #endregion
    }
}
