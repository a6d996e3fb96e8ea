/*
 * Holds the state of one appointment entry and converts it to and from XML. The constructor loads
 * master lists through one ListHelper and sets the appointment time from the server. The
 * Get…XElement builders serialize the shared _headerData, _mstData, _menuItemId and _transId into
 * named sections. FillValuesOfTheTransactionForTheEditedVoucherNo goes the other way: it walks a
 * loaded document and hands each known section to a filler that writes back into the same fields.
 * The builders dereference Branch, Doctor, Disease, Gender and Specialization, and
 * HeaderValidation checks every one of these except Specialization.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class AppointmentsViewModel
    {
        /// <summary>
        /// Written as the MenuItemId attribute by every section builder except MasterXElementData
        /// and GetFilterXElement.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Stays 0 unless a record is loaded with editMode true. It is emitted as TransId in the
        /// header, appointment, patient and flat appointment sections.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Created once in the constructor and never replaced here. It supplies MstId, ParentId,
        /// Code, Description and Inactive to MasterXElementData, and MstId to the appointment and
        /// patient sections.
        /// </summary>
        public CommonMstData _mstData;
        public long _pendingId = 0;

        /// <summary>
        /// The single mutable record shared by every builder and filler. Fillers overwrite it field
        /// by field, so a field absent from the loaded sections keeps its previous value.
        /// </summary>
        public AppointmentsHeaderData _headerData;
        /// <summary>
        /// This collection and _patbodyDataSource are only created and cleared in this class.
        /// </summary>
        public ObservableCollection<AppointmentsBodyData> _bodyDataSource;
        public ObservableCollection<AppPatientsBodyData> _patbodyDataSource;
        public AppPatientsBodyData _summaryData;
        /// <summary>
        /// This class never assigns BranchList. It is passed to ValidateWithGivenIdAndList each
        /// time a BranchId is loaded.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> SpecializationList;
        /// <summary>
        /// Starts as an empty list and is not filled by FillMasterDataByLoginSession.
        /// </summary>
        public List<CommonMstData> SpecializationDoctorsList;
        public List<CommonMstData> DoctorList;
        public List<CommonMstData> DiseaseList;
        /// <summary>
        /// Used by PersonalInfoHeaderFillingValues to resolve a gender id.
        /// </summary>
        public List<CommonMstData> GenderList;

        /// <summary>
        /// The only ListHelper instance. It serves server time, master lists and every id lookup in
        /// this class.
        /// </summary>
        public ListHelper lh;

        public AppointmentsViewModel(int menuItemId)
        {
            this._menuItemId = menuItemId;

            this._transId = 0;
            _mstData = new CommonMstData();
            lh = new ListHelper();

            this._headerData = new AppointmentsHeaderData();
            this._summaryData = new AppPatientsBodyData();

            this._bodyDataSource = new ObservableCollection<AppointmentsBodyData>();
            this._patbodyDataSource = new ObservableCollection<AppPatientsBodyData>();

            // This call must come after lh is created, because each list is fetched through lh.
            FillMasterDataByLoginSession();
            // The server time is stored as the string that GetServerTime returns. AppointmentTime
            // is a string everywhere in this class, and it is written to XML unparsed.
            string ServerTime = lh.GetServerTime();
            _headerData.AppointmentTime = ServerTime;
        }

        private void FillMasterDataByLoginSession()
        {
            // The master lists are fetched only here, so master data changed later is not seen
            // until a new view model is built.
            this.SpecializationList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Specialization);
            this.DiseaseList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Disease);
            this.GenderList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Gender);

            this.SpecializationDoctorsList = new List<CommonMstData>();
            // DoctorList is loaded from the Employee master type. MasterXElementData writes that
            // same type id as TypeId.
            this.DoctorList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Employee);
        }

        /// <summary>
        /// Builds one MstData element. The patient's first name, trimmed, becomes Name, and TypeId
        /// is the Employee enum value converted to int. Trim throws NullReferenceException if
        /// FirstName, Code or Description is null.
        /// </summary>
        public XElement MasterXElementData()
        {
            XElement dataXEle = new XElement("MstData",
                   new XAttribute("MstId", _mstData.Id),
                   new XAttribute("Name", this._headerData.FirstName.Trim()),
                   new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Employee)),
                   new XAttribute("ParentId", _mstData.ParentId),
                   new XAttribute("Code", _mstData.Code.Trim()),
                   new XAttribute("Description", _mstData.Description.Trim()),
                   new XAttribute("Inactive", _mstData.Inactive));
            return dataXEle;
        }

        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");
            // Date and DueDate both take DateAsyyyyMMdd, and every other ledger id is fixed at 0
            // with empty reference strings. Branch is the only object here that must be non-null.
            XElement headXEle = new XElement("HeaderData",
                                new XAttribute("MenuItemId", this._menuItemId),
                                new XAttribute("TransId", this._transId),
                                new XAttribute("Date", this._headerData.DateAsyyyyMMdd),
                                new XAttribute("DueDate", this._headerData.DateAsyyyyMMdd),
                                new XAttribute("BranchId", this._headerData.Branch.Id),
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
                                new XAttribute("RefBillDate", string.Empty),
                                new XAttribute("LRNo", string.Empty),
                                new XAttribute("LRDate", string.Empty),
                                new XAttribute("Remarks", string.Empty));
            headerXEle.Add(headXEle);
            return headerXEle;
        }

        /// <summary>
        /// Appointment-specific section. Specialization, Doctor and Disease must all be non-null,
        /// although HeaderValidation only checks Doctor and Disease, so a missing speciality fails
        /// here and not in validation.
        /// </summary>
        public XElement GetAppointmentsHeaderDataXElement()
        {
            XElement appHeaderXEle = new XElement("AppointmentsHeader");
            // AppointmentDate is written as text from AppointmentDateAsString.
            // AppointmentsHeaderFillingValues reads it back with Convert.ToDateTime, so the text
            // must parse in the current culture or loading throws FormatException.
            XElement headXEle = new XElement("AppointmentsHeaderData",
                                new XAttribute("MenuItemId", this._menuItemId),
                                new XAttribute("TransId", this._transId),
                                new XAttribute("MstId", this._mstData.Id),
                                new XAttribute("Date", this._headerData.DateAsyyyyMMdd),
                                new XAttribute("BranchId", this._headerData.Branch.Id),
                                new XAttribute("SpecializationId", this._headerData.Specialization.Id),
                                new XAttribute("DoctorId", this._headerData.Doctor.Id),
                                new XAttribute("DiseaseId", this._headerData.Disease.Id),
                                new XAttribute("AppointmentDate", this._headerData.AppointmentDateAsString),
                                new XAttribute("AppointmentTime", this._headerData.AppointmentTime),
                                new XAttribute("Remarks", string.Empty));

            appHeaderXEle.Add(headXEle);
            return appHeaderXEle;
        }

        /// <summary>
        /// Patient section. DOB is written from _headerData.DOB, as GetAppointmentsDataXElement
        /// does with DOBAsyyyyMMdd.
        /// </summary>
        public XElement GetAppPatientInfoHeaderDataXElement()
        {
            XElement appInfoHeaderXEle = new XElement("AppPatientInfoHeader");
            // XAttribute throws ArgumentNullException for a null value, so every string field read
            // here must be at least empty. ClearingHeaderValues keeps them that way. ContactPerson
            // and Remarks are always written empty.
            XElement headXEle = new XElement("AppPatientInfoHeaderData",
                                new XAttribute("MenuItemId", this._menuItemId),
                                new XAttribute("TransId", this._transId),
                                new XAttribute("MstId", this._mstData.Id),
                                new XAttribute("FirstName", _headerData.FirstName),
                                new XAttribute("LastName", _headerData.LastName),
                                new XAttribute("Gender", _headerData.Gender.Id),
                                new XAttribute("DOB", _headerData.DOBAsyyyyMMdd),
                                new XAttribute("Age", _headerData.Age),
                                new XAttribute("SonOf", _headerData.SonOf),
                                new XAttribute("Nationality", this._headerData.Nationality),
                                new XAttribute("Religion", this._headerData.Religion),
                                new XAttribute("PANNo", this._headerData.PANNo),
                                new XAttribute("PassportNo", this._headerData.PassportNo),
                                new XAttribute("AadharCardNo", this._headerData.AadharCardNo),
                                new XAttribute("Address1", this._headerData.Address1),
                                new XAttribute("Address2", this._headerData.Address2),
                                new XAttribute("City", this._headerData.City),
                                new XAttribute("PIN", this._headerData.PIN),
                                new XAttribute("MobileNo", this._headerData.MobileNo),
                                new XAttribute("OfficeNo", this._headerData.OfficeNo),
                                new XAttribute("ResidenceNo", this._headerData.ResidenceNo),
                                new XAttribute("ContactPerson", string.Empty),
                                new XAttribute("Email", this._headerData.Email),
                                new XAttribute("Address3", this._headerData.Address3),
                                new XAttribute("State", this._headerData.State),
                                new XAttribute("Country", this._headerData.Country),
                                new XAttribute("Notes", this._headerData.Notes),
                                new XAttribute("Remarks", string.Empty));
            appInfoHeaderXEle.Add(headXEle);
            return appInfoHeaderXEle;
        }

        public XElement GetAppointmentsDataXElement()
        {
            XElement appXEle = new XElement("Appointments");
            // A flat element that combines appointment, patient, personal and address fields; it
            // is the only builder that writes OPRegNo. AppointmentsFillingValues reads back every
            // attribute written here except MenuItemId, Date and ContactPerson, so a renamed
            // attribute must be renamed in both places.
            XElement headXEle = new XElement("AppointmentsData",
                                new XAttribute("MenuItemId", this._menuItemId),
                                new XAttribute("TransId", this._transId),
                                new XAttribute("FirstName", _headerData.FirstName),
                                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                new XAttribute("BranchId", this._headerData.Branch.Id),
                                new XAttribute("SpecializationId", this._headerData.Specialization.Id),
                                new XAttribute("DiseaseId", this._headerData.Disease.Id),
                                new XAttribute("LastName", _headerData.LastName),
                                new XAttribute("Gender", _headerData.Gender.Id),
                                new XAttribute("DOB", _headerData.DOBAsyyyyMMdd),
                                new XAttribute("Age", _headerData.Age),
                                new XAttribute("SonOf", _headerData.SonOf),
                                new XAttribute("Nationality", this._headerData.Nationality),
                                new XAttribute("Religion", this._headerData.Religion),
                                new XAttribute("PANNo", this._headerData.PANNo),
                                new XAttribute("PassportNo", this._headerData.PassportNo),
                                new XAttribute("AadharCardNo", this._headerData.AadharCardNo),
                                new XAttribute("Address1", this._headerData.Address1),
                                new XAttribute("Address2", this._headerData.Address2),
                                new XAttribute("City", this._headerData.City),
                                new XAttribute("PIN", this._headerData.PIN),
                                new XAttribute("MobileNo", this._headerData.MobileNo),
                                new XAttribute("OfficeNo", this._headerData.OfficeNo),
                                new XAttribute("ResidenceNo", this._headerData.ResidenceNo),
                                new XAttribute("ContactPerson", string.Empty),
                                new XAttribute("Email", this._headerData.Email),
                                new XAttribute("Address3", this._headerData.Address3),
                                new XAttribute("State", this._headerData.State),
                                new XAttribute("Country", this._headerData.Country),
                                new XAttribute("OPRegNo", this._headerData.OPRegNo),
                                 new XAttribute("Notes", this._headerData.Notes),
                                new XAttribute("DoctorId", this._headerData.Doctor.Id),
                                new XAttribute("AppointmentDate", this._headerData.AppointmentDateAsString),
                                new XAttribute("AppointmentTime", this._headerData.AppointmentTime));
            appXEle.Add(headXEle);
            return appXEle;
        }

        /// <summary>
        /// Walks exactly three levels below editedDataXEle (children, grandchildren, then section
        /// elements) and ignores sections at any other depth or with an unknown name. Sections are
        /// handled in document order and each overwrites what it sets. For example, if HeaderData
        /// comes before AppointmentsData, the Branch and TransId from AppointmentsData are the ones
        /// kept.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool p,bool editMode)
        {
            foreach (XElement MasterXele in editedDataXEle.Elements())
            {
                foreach (XElement pxele in MasterXele.Elements())
                {
                    foreach (XElement headerXEle in pxele.Elements())
                    {
                        // Name.ToString() includes a "{namespace}" prefix for namespaced elements,
                        // so only section names without a namespace match these strings.
                        if (headerXEle.Name.ToString() == "HeaderData")
                        {
                            HeaderFillingValues(headerXEle,editMode);
                        }
                        else if (headerXEle.Name.ToString() == "AppointmentsHeaderData")
                        {
                            AppointmentsHeaderFillingValues(headerXEle);
                        }
                        else if (headerXEle.Name.ToString() == "AppPatientInfoHeaderData")
                        {
                            AppPatientInfoHeaderFillingValues(headerXEle);
                        }
                        else if (headerXEle.Name.ToString() == "PersonalInfoData")
                        {
                            PersonalInfoHeaderFillingValues(headerXEle);
                        }
                        else if (headerXEle.Name.ToString() == "AddressInfoData")
                        {
                            AddressInfoHeaderFillingValues(headerXEle);
                        }
                        else if (headerXEle.Name.ToString() == "AppointmentsData")
                        {
                            AppointmentsFillingValues(headerXEle, editMode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With editMode false, the loaded values are kept but _transId is reset to 0, so later
        /// builders emit TransId 0.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle,bool editMode)
        {
            if (editMode)
            {
                this._transId = Convert.ToInt64(headerXEle.Attribute("TransId").Value);
            }
            else
            {
                _transId = 0;
            }
            // Convert.ToDateTime throws FormatException on unparseable text and parses according
            // to the current culture.
            _headerData.Date = Convert.ToDateTime(headerXEle.Attribute("Date").Value);
            // The branch is first fetched from the database by its id text.
            // ValidateWithGivenIdAndList then checks it against BranchList, and its result becomes
            // Branch.
            var branch = lh.GetMasterDataFromDataBaseUsingMstId(headerXEle.Attribute("BranchId").Value);
            _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
        }

        private void AppointmentsHeaderFillingValues(XElement appHeaderXEle)
        {
            // Each reference is resolved from its id text through GetCommonMstData. A missing
            // attribute throws NullReferenceException at .Value.
            this._headerData.Specialization = lh.GetCommonMstData(appHeaderXEle.Attribute("SpecializationId").Value);
            this._headerData.Doctor = lh.GetCommonMstData(appHeaderXEle.Attribute("DoctorId").Value);
            this._headerData.Disease = lh.GetCommonMstData(appHeaderXEle.Attribute("DiseaseId").Value);
            this._headerData.AppointmentDate = Convert.ToDateTime(appHeaderXEle.Attribute("AppointmentDate").Value);
            this._headerData.AppointmentTime = appHeaderXEle.Attribute("AppointmentTime").Value;
        }

        /// <summary>
        /// Only first name, last name and notes are taken from this section. The other patient
        /// fields come from the PersonalInfoData and AddressInfoData sections, or stay as they
        /// were.
        /// </summary>
        private void AppPatientInfoHeaderFillingValues(XElement apppatHeaderXEle)
        {
            _headerData.FirstName = apppatHeaderXEle.Attribute("FirstName").Value;
            _headerData.LastName = apppatHeaderXEle.Attribute("LastName").Value;
            this._headerData.Notes = apppatHeaderXEle.Attribute("Notes").Value;
        }

        private void PersonalInfoHeaderFillingValues(XElement personalHeaderXEle)
        {
            long genderId = Convert.ToInt64(personalHeaderXEle.Attribute("Gender").Value);
            // A gender id of 0 or less leaves the current Gender unchanged. For example,
            // Gender="0" keeps whatever was set before.
            if (genderId > 0)
            {
                // Takes the first GenderList entry whose Id equals genderId. When none matches,
                // for example id 7 absent from the list, ToList()[0] throws
                // ArgumentOutOfRangeException.
                this._headerData.Gender = GenderList.Where(x => x.Id.Equals(genderId)).ToList()[0];
            }
            // DOB and Age have no guard: empty or malformed text makes Convert throw
            // FormatException and stops the fill at this point.
            this._headerData.DOB = Convert.ToDateTime(personalHeaderXEle.Attribute("DOB").Value);
            this._headerData.Age = Convert.ToInt32(personalHeaderXEle.Attribute("Age").Value);
            this._headerData.SonOf = personalHeaderXEle.Attribute("SonOf").Value;
            this._headerData.Nationality = personalHeaderXEle.Attribute("Nationality").Value;
            this._headerData.Religion = personalHeaderXEle.Attribute("Religion").Value;
            this._headerData.PANNo = personalHeaderXEle.Attribute("PANNo").Value;
            this._headerData.PassportNo = personalHeaderXEle.Attribute("PassportNo").Value;
            this._headerData.AadharCardNo = personalHeaderXEle.Attribute("AadharCardNo").Value;
        }

        /// <summary>
        /// The address and contact strings are copied as they are, and each attribute must exist,
        /// because .Value on a missing attribute throws NullReferenceException.
        /// </summary>
        private void AddressInfoHeaderFillingValues(XElement addressHeaderXEle)
        {
            this._headerData.Address1 = addressHeaderXEle.Attribute("Address1").Value;
            this._headerData.Address2 = addressHeaderXEle.Attribute("Address2").Value;
            this._headerData.Address3 = addressHeaderXEle.Attribute("Address3").Value;
            this._headerData.City = addressHeaderXEle.Attribute("City").Value;
            this._headerData.PIN = addressHeaderXEle.Attribute("PIN").Value;
            this._headerData.Country = addressHeaderXEle.Attribute("Country").Value;
            this._headerData.MobileNo = addressHeaderXEle.Attribute("MobileNo").Value;
            this._headerData.OfficeNo = addressHeaderXEle.Attribute("OfficeNo").Value;
            this._headerData.ResidenceNo = addressHeaderXEle.Attribute("ResidenceNo").Value;
            this._headerData.Email = addressHeaderXEle.Attribute("Email").Value;
            this._headerData.State = addressHeaderXEle.Attribute("State").Value;
        }

        /// <summary>
        /// Handles TransId and Branch the same way as HeaderFillingValues, then sets every other
        /// form field, so this one flat section alone restores the whole entry.
        /// </summary>
        private void AppointmentsFillingValues(XElement appXele, bool editMode)
        {
            if (editMode)
            {
                this._transId = Convert.ToInt64(appXele.Attribute("TransId").Value);
            }
            else
            {
                this._transId = 0;
            }
            var branch = lh.GetMasterDataFromDataBaseUsingMstId(appXele.Attribute("BranchId").Value);
            _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
            _headerData.Specialization = lh.GetCommonMstData(appXele.Attribute("SpecializationId").Value);
            _headerData.Doctor = lh.GetCommonMstData(appXele.Attribute("DoctorId").Value);
            _headerData.Disease = lh.GetCommonMstData(appXele.Attribute("DiseaseId").Value);
            // Gender may arrive as GenderId or as Gender. Both are checked in this order, so
            // Gender wins when both are present, and Gender is left unchanged when neither is.
            // Here the lookup goes through GetCommonMstData, not through GenderList.
            if (appXele.Attribute("GenderId") != null)
            {
                _headerData.Gender = lh.GetCommonMstData(appXele.Attribute("GenderId").Value);
            }
            if(appXele.Attribute("Gender") != null)
            _headerData.Gender = lh.GetCommonMstData(appXele.Attribute("Gender").Value);
            // Every attribute from here on is required. A missing one throws
            // NullReferenceException, leaving _headerData partly updated.
            _headerData.FirstName = appXele.Attribute("FirstName").Value;
            _headerData.LastName = appXele.Attribute("LastName").Value;
            _headerData.Notes = appXele.Attribute("Notes").Value;
            _headerData.OPRegNo = appXele.Attribute("OPRegNo").Value;
            _headerData.AppointmentDate = Convert.ToDateTime(appXele.Attribute("AppointmentDate").Value);
            _headerData.AppointmentTime = appXele.Attribute("AppointmentTime").Value;

            _headerData.DOB = Convert.ToDateTime(appXele.Attribute("DOB").Value);
            _headerData.Age = Convert.ToInt32(appXele.Attribute("Age").Value);
            _headerData.SonOf = appXele.Attribute("SonOf").Value;
            _headerData.Nationality = appXele.Attribute("Nationality").Value;
            _headerData.Religion = appXele.Attribute("Religion").Value;
            _headerData.PANNo = appXele.Attribute("PANNo").Value;
            _headerData.PassportNo = appXele.Attribute("PassportNo").Value;
            _headerData.AadharCardNo = appXele.Attribute("AadharCardNo").Value;
            _headerData.Address1 = appXele.Attribute("Address1").Value;
            _headerData.Address2 = appXele.Attribute("Address2").Value;
            _headerData.Address3 = appXele.Attribute("Address3").Value;
            _headerData.City = appXele.Attribute("City").Value;
            _headerData.PIN = appXele.Attribute("PIN").Value;
            _headerData.Country = appXele.Attribute("Country").Value;
            _headerData.MobileNo = appXele.Attribute("MobileNo").Value;
            _headerData.OfficeNo = appXele.Attribute("OfficeNo").Value;
            _headerData.ResidenceNo = appXele.Attribute("ResidenceNo").Value;
            _headerData.Email = appXele.Attribute("Email").Value;
            _headerData.State = appXele.Attribute("State").Value;
        }

        /// <summary>
        /// Produces &lt;Appointments&gt;&lt;AppointmentsData
        /// DoctorId="…"/&gt;&lt;/Appointments&gt;, using the same element names as
        /// GetAppointmentsDataXElement but with only the doctor id. Doctor must be non-null.
        /// </summary>
        public XElement GetFilterXElement()
        {
            XElement availableAppointmentsXEle = new XElement("Appointments",
                                                new XElement("AppointmentsData",
                                                new XAttribute("DoctorId", this._headerData.Doctor.Id)));

            return availableAppointmentsXEle;
        }

        /// <summary>
        /// Required fields are the date text, branch, doctor, disease, first name, gender and a non-zero
        /// age. The ids of branch, doctor and gender must also be positive, because an unselected
        /// item may exist with id zero.
        /// </summary>
        public bool HeaderValidation()
        {
            // Example: with every field filled in but Age 0, the method returns false.
            // Specialization is not checked, and the Disease id is not range-checked, so a Disease
            // with Id 0 passes.
            if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch != null
                && _headerData.Doctor != null && _headerData.Disease != null && !string.IsNullOrEmpty(_headerData.FirstName)
                && _headerData.Gender != null && _headerData.Age != 0)
            {
                // Example: Branch.Id 5, Doctor.Id 0 and Gender.Id 2 give false, because all three
                // ids must be above zero.
                if (_headerData.Branch.Id > 0 && _headerData.Doctor.Id > 0 && _headerData.Gender.Id > 0)
                { return true; }
            }
            return false;
        }

        /// <summary>
        /// Empties only the two collections. _headerData and _transId are not touched.
        /// </summary>
        public void ClearingBodyValues()
        {
            this._bodyDataSource.Clear();
            this._patbodyDataSource.Clear();
        }

        /// <summary>
        /// Clears the patient fields but keeps Branch, Specialization, Doctor, Date,
        /// AppointmentDate and _transId, so the next entry reuses them.
        /// </summary>
        public void ClearingHeaderValues()
        {
            // Disease here and Gender below become null, so HeaderValidation returns false until
            // both are chosen again. The builders would throw NullReferenceException on them in
            // the meantime.
            _headerData.Disease = null;
            this._headerData.FirstName = string.Empty;
            this._headerData.LastName = string.Empty;
            this._headerData.Gender = null;
            this._headerData.Notes = string.Empty;
            // DOB is reset to local machine time, not to server time.
            this._headerData.DOB = System.DateTime.Now;
            this._headerData.Age = 0;
            this._headerData.SonOf = string.Empty;
            this._headerData.Nationality = string.Empty;
            this._headerData.Religion = string.Empty;
            this._headerData.PANNo = string.Empty;
            this._headerData.PassportNo = string.Empty;
            this._headerData.AadharCardNo = string.Empty;
            this._headerData.Address1 = string.Empty;
            this._headerData.Address2 = string.Empty;
            this._headerData.Address3 = string.Empty;
            this._headerData.City = string.Empty;
            this._headerData.State = string.Empty;
            this._headerData.Country = string.Empty;
            this._headerData.PIN = string.Empty;
            this._headerData.OfficeNo = string.Empty;
            this._headerData.ResidenceNo = string.Empty;
            this._headerData.MobileNo = string.Empty;
            this._headerData.Email = string.Empty;
            // AppointmentTime becomes empty here instead of the server time that the constructor
            // set, and the builders write it as an empty attribute.
            this._headerData.AppointmentTime = string.Empty;
            this._headerData.OPRegNo = string.Empty;
        }
    }
}
