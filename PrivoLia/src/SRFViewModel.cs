/*
 * Turns a student registration form held in _headerData into XML sections for saving, and fills
 * that form back from a loaded XML tree when a record is opened. Each Get or Prepare method builds
 * one section from the same _headerData, _menuItemId and _transId: header, general info, other
 * info, address (stored as room reservation), ledger and photos. Student fields travel in
 * attributes with voucher or personal-record names. The Fill methods walk a loaded tree, send each
 * section by element name to a reader that maps those attributes back to the same properties, and
 * resolve ids against the lookup lists, so those lists should be populated before loading.
 * ClearingValues resets most form fields between entries.
 */
using System;
using System.Collections.Generic;
using TalleTor.Constants;
using System.Xml.Linq;
using TalleTor.Helpers;
using System.IO;

namespace PrivoLia
{
    /// <summary>
    /// All state is held in public fields, so any holder of an instance can read or replace the
    /// form, ids and lookup lists directly.
    /// </summary>
    public class SRFViewModel
    {
        /// <summary>
        /// Menu item id stamped as MenuItemId on every section this class builds. It stays 0 unless
        /// it is set from outside, because nothing in this class assigns it.
        /// </summary>
        public int _menuItemId = 0;
        /// <summary>
        /// Transaction id stamped as TransId, and also as MstId in the general info and other info
        /// sections. HeaderFillingValues sets it from the loaded header in edit mode and resets it
        /// to 0 otherwise.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Lookup helper the readers use to turn stored ids and values back into CommonMstData
        /// entries.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// The form's values: every builder reads from it and every reader writes into it. Only the
        /// constructor replaces it, so the readers and ClearingValues change this one instance in
        /// place.
        /// </summary>
        public StudentRegistrationFormData _headerData;

        /// <summary>
        /// Lookup lists handed to the helper when a loaded record's ids are resolved. This class
        /// never fills them, so they stay empty until the caller populates them.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> CashAccountList;
        public List<CommonMstData> CardAccountList;
        public List<CommonMstData> IncomeAccountList;
        public List<CommonMstData> GenderList;
        public List<CommonMstData> CasteList;
        public List<CommonMstData> ClassList;
        public List<CommonMstData> OptionalSubjectsList;

        /// <summary>
        /// The PriceListId attribute of a loaded header is resolved against this list into
        /// AcademicYear.
        /// </summary>
        public List<CommonMstData> AcademicYearList;

        /// <summary>
        /// Creates the helper, an empty form and empty lists, so none of these fields is null after
        /// construction. Selections inside _headerData, such as Branch, keep whatever
        /// StudentRegistrationFormData's own constructor gives them.
        /// </summary>
        public SRFViewModel()
        {
            lh = new ListHelper();

            _headerData = new StudentRegistrationFormData();

            BranchList = new List<CommonMstData>();
            CashAccountList = new List<CommonMstData>();
            CardAccountList = new List<CommonMstData>();
            IncomeAccountList = new List<CommonMstData>();
            GenderList = new List<CommonMstData>();
            CasteList = new List<CommonMstData>();
            ClassList = new List<CommonMstData>();
            OptionalSubjectsList = new List<CommonMstData>();
            AcademicYearList = new List<CommonMstData>();
        }

        /// <summary>
        /// Builds the Header section as one HeaderData element under Header. Broker holds the
        /// student name, Waybill the Aadhar number, Vehicle the student mobile, Driver the English
        /// marks, ExchangeRate the fee, RefBillNo and LRNo the two certificate numbers, and
        /// WarehouseId the ByCard value. HeaderFillingValues reads these same attributes back, so
        /// renaming an attribute on one side means renaming it on the other.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerData = new XElement("Header");
            // Branch, IncomeAccount, CashAccount, CardAccount, AcademicYear, Group and OptionalSub
            // are dereferenced for their Id, and a null one throws NullReferenceException.
            // ClearingValues nulls AcademicYear, Group and OptionalSub, so they must be chosen
            // again before this runs. Voucher fields with no form value are written as 0 or as the
            // session default date.
            XElement EachheaderData =
                    new XElement("HeaderData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                        new XAttribute("DueDate", LoginUserSession._defaultDate),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("LocationId", 0),
                        new XAttribute("WarehouseId", _headerData.ByCard),
                        new XAttribute("AccountId", _headerData.IncomeAccount.Id),
                        new XAttribute("ContraAccountId", _headerData.CashAccount.Id),
                        new XAttribute("VATAccountId", _headerData.CardAccount.Id),
                        new XAttribute("RoundoffAccountId", 0),
                        new XAttribute("TaxTypeId", 0),
                        new XAttribute("PriceListId", _headerData.AcademicYear.Id),
                        new XAttribute("AgentId", _headerData.Group.Id),
                        new XAttribute("TransporterId", _headerData.OptionalSub.Id),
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
                        new XAttribute("RefBillNo", _headerData.CertificateNo),
                        new XAttribute("RefBillDate", LoginUserSession._defaultDate),
                        new XAttribute("LRNo", _headerData.IncomeCertificateNo),
                        new XAttribute("LRDate", LoginUserSession._defaultDate),
                        new XAttribute("Remarks", _headerData.Remarks),
                        new XAttribute("CSTAccountId", 0),
                        new XAttribute("TaxClassId", 0),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", _headerData.StudentName),
                        new XAttribute("Waybill", _headerData.AadharCardNo),
                        new XAttribute("Vehicle", _headerData.StudentmobileNo),
                        new XAttribute("Driver", _headerData.MarksInEnglish),
                        new XAttribute("CurrencyId", 0),
                        new XAttribute("ExchangeRateTypeId", 0),
                        new XAttribute("ExchangeRate", _headerData.RegistrationFee),
                        new XAttribute("BinId", 0),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            headerData.Add(EachheaderData);
            return headerData;
        }

        /// <summary>
        /// Builds the StudentGeneralInfo section with a single StudentGeneralInfoData element, and
        /// MstId repeats _transId. The Guardian attribute carries the Guardian property, which
        /// GeneralInfoFillingValues reads back. Gender and Caste are dereferenced for their Id, so
        /// they must not be left null as ClearingValues leaves them.
        /// </summary>
        public XElement GetStudentGeneralInfoDataXEle()
        {
            XElement studentGeneraldata =
                        new XElement("StudentGeneralInfo",
                        new XElement("StudentGeneralInfoData",
                        new XAttribute("DOB", _headerData.DOBAsString),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("MstId", _transId),
                        new XAttribute("Age", _headerData.Age),

                        new XAttribute("Gender", _headerData.Gender.Id),
                        new XAttribute("Father", _headerData.Father),
                        new XAttribute("Guardian", _headerData.Guardian),
                        new XAttribute("Mother", _headerData.Mother),
                        new XAttribute("Profession", _headerData.Profession),
                        new XAttribute("BloodGroup", _headerData.BloodGroup),
                        new XAttribute("IdentityMark1", _headerData.IdentityMark1),
                        new XAttribute("IdentityMark2", _headerData.IdentityMark2),
                        new XAttribute("Document1", _headerData.Document1),
                        new XAttribute("Document2", _headerData.Document2),
                        new XAttribute("Height", _headerData.Height),
                        new XAttribute("Weight", _headerData.Weight),
                        new XAttribute("MotherTongue", _headerData.MotherTongue),
                        new XAttribute("Sibblings", _headerData.Sibblings),
                        new XAttribute("Nationality", _headerData.Nationality),
                        new XAttribute("Caste", _headerData.Caste.Id))
                        );

            return studentGeneraldata;
        }

        /// <summary>
        /// Same section as GetStudentGeneralInfoDataXEle, except that the Guardian attribute
        /// carries FathermobileNo. StudentGeneralInfoFillingValues puts it back into
        /// FathermobileNo. Pairing this builder with GeneralInfoFillingValues, or the other builder
        /// with StudentGeneralInfoFillingValues, moves the value from one property into the other.
        /// </summary>
        public XElement GetStudentGeneralInfoNewDataXEle()
        {
            XElement studentGeneraldata =
                        new XElement("StudentGeneralInfo",
                        new XElement("StudentGeneralInfoData",
                        new XAttribute("DOB", _headerData.DOBAsString),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("MstId", _transId),
                        new XAttribute("Age", _headerData.Age),

                        new XAttribute("Gender", _headerData.Gender.Id),
                        new XAttribute("Father", _headerData.Father),
                        new XAttribute("Guardian", _headerData.FathermobileNo),
                        new XAttribute("Mother", _headerData.Mother),
                        new XAttribute("Profession", _headerData.Profession),
                        new XAttribute("BloodGroup", _headerData.BloodGroup),
                        new XAttribute("IdentityMark1", _headerData.IdentityMark1),
                        new XAttribute("IdentityMark2", _headerData.IdentityMark2),
                        new XAttribute("Document1", _headerData.Document1),
                        new XAttribute("Document2", _headerData.Document2),
                        new XAttribute("Height", _headerData.Height),
                        new XAttribute("Weight", _headerData.Weight),
                        new XAttribute("MotherTongue", _headerData.MotherTongue),
                        new XAttribute("Sibblings", _headerData.Sibblings),
                        new XAttribute("Nationality", _headerData.Nationality),
                        new XAttribute("Caste", _headerData.Caste.Id))
                        );

            return studentGeneraldata;
        }

        /// <summary>
        /// Builds the PersonalOtherInfo section from education and background fields under
        /// personal-record attribute names. FirstName holds ExtraActivity, LastName GamesAndSports,
        /// PFNumber and ESINumber the two hall ticket numbers, PAN TestHTNo, DrivingLicenseNo the
        /// entrance test marks and AccountNo the annual income.
        /// StudentGeneralOtherInfoFillingValues reads these back.
        /// </summary>
        public XElement PrepareOtherInfoDataXele()
        {

            XElement otherInfo =
                  new XElement("PersonalOtherInfo");
            XElement otherInfoData =
                      new XElement("PersonalOtherInfoData",
                      new XAttribute("MenuItemId", _menuItemId),
                      new XAttribute("TransId", _transId),
                      new XAttribute("MstId", _transId),
                      new XAttribute("FirstName", _headerData.ExtraActivity),
                      new XAttribute("LastName", _headerData.GamesAndSports),
                      new XAttribute("DOB", "1800-01-01"),
                      new XAttribute("FatherName", string.Empty),
                      new XAttribute("GenderId", 0),
                      new XAttribute("BloodGroup", _headerData.PreviousGroup),
                      new XAttribute("MartialStatus", _headerData.MartialStatus),
                      new XAttribute("Spouse", _headerData.QualifyingExam),
                      new XAttribute("Nationality", _headerData.Medium),
                      new XAttribute("PFNumber", _headerData.SSCHTNo),
                      new XAttribute("ESINumber", _headerData.InterHTNo),
                      new XAttribute("PAN", _headerData.TestHTNo),
                      new XAttribute("DrivingLicenseNo", _headerData.MarksinEntranceTest),
                      new XAttribute("Weight", 0.00),
                      new XAttribute("Height", 0.00),
                      new XAttribute("PaymentAccountId", 0),
                      new XAttribute("AccountNo", _headerData.AnnualIncome)
                      );
            otherInfo.Add(otherInfoData);
            return otherInfo;
        }

        /// <summary>
        /// Builds the RoomReservation section, which carries the address and previous-school
        /// fields. Name and LastName hold the previous class and institute, Age holds State as
        /// text, Phone holds Grade and ComingFrom holds Address3. RoomRent and DiscRate hold the
        /// marks and percentage, ReservationTime holds Country and Remarks holds
        /// PassedInOneAttempt. AddressFillingValues maps them back, and Branch must be non-null
        /// here.
        /// </summary>
        public XElement GetRoomReservationDataXElement()
        {
            XElement roomReservation = new XElement("RoomReservation");
            XElement roomReservationData =
                    new XElement("RoomReservationData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("PriceListId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("Name", _headerData.PreviousClass),
                        new XAttribute("LastName", _headerData.PreviousInstitute),
                        new XAttribute("Age", _headerData.State),
                        new XAttribute("GenderId", 0),
                        new XAttribute("CompanyId", 0),
                        new XAttribute("Address1", _headerData.Address1),
                        new XAttribute("Address2", _headerData.Address2),
                        new XAttribute("City", _headerData.City),
                        new XAttribute("Pin", _headerData.PIN),
                        new XAttribute("Phone", _headerData.Grade),
                        new XAttribute("Mobile", _headerData.MobileNo),
                        new XAttribute("Email", _headerData.Email),
                        new XAttribute("ComingFrom", _headerData.Address3),
                        new XAttribute("PurposeId", 0),
                        new XAttribute("Gents", 0),
                        new XAttribute("Ladies", 0),
                        new XAttribute("Children", 0),
                        new XAttribute("TotalNumbers", 0),
                        new XAttribute("Days", 0),
                        new XAttribute("RoomId", 0),
                        new XAttribute("RoomTypeId", 0),
                        new XAttribute("SingleOccupancy", 0),
                        new XAttribute("RoomRent", _headerData.MarksObtained),
                        new XAttribute("DiscRate", _headerData.MarksPercentage),
                        new XAttribute("Disc", 0),
                        new XAttribute("GuestCharge", 0),
                        new XAttribute("TotalAmount", 0),
                        new XAttribute("ReservationDate", LoginUserSession._defaultDate),
                        new XAttribute("ReservationTime", _headerData.Country),
                        new XAttribute("AdvanceAccountId", 0),
                        new XAttribute("AdvancePaid", 0),
                        new XAttribute("Balance", 0),
                        new XAttribute("Remarks", _headerData.PassedInOneAttempt),
                        new XAttribute("TaxClassId", 0),
                        new XAttribute("VATRate", 0),
                        new XAttribute("VAT", 0),
                        new XAttribute("STRate", 0),
                        new XAttribute("ST", 0)
                );

            roomReservation.Add(roomReservationData);
            return roomReservation;
        }

        /// <summary>
        /// Builds the Ledger section with one VoucherDataHelper call that pairs IncomeAccount with
        /// the card account when ByCard is positive, and with the cash account otherwise. For
        /// example, ByCard 1 uses CardAccount.Id, and ByCard 0 or a negative value uses
        /// CashAccount.Id. Only the chosen account must be non-null, but both branches dereference
        /// Branch and IncomeAccount.
        /// </summary>
        public XElement GetLedgerDataXElement()
        {
          
            // The empty Ledger element is passed to the helper, which fills it in place before it
            // is returned.
            XElement ledgerrXEle = new XElement("Ledger");
            if (_headerData.ByCard > 0)
            {
                // This call uses DateAsString, whereas the header section uses DateAsyyyyMMdd.
                // RegistrationFee is passed in two argument positions.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerrXEle, _menuItemId, _transId, 0, _headerData.DateAsString,
                   _headerData.Branch.Id, _headerData.IncomeAccount.Id, _headerData.CardAccount.Id, 0, _headerData.RegistrationFee, string.Empty, 0, 0,_headerData.RegistrationFee);
            }
            else
            {
                new VoucherDataHelper().AddLedgerDataXElement(ledgerrXEle, _menuItemId, _transId, 0, _headerData.DateAsString,
                   _headerData.Branch.Id, _headerData.IncomeAccount.Id, _headerData.CashAccount.Id, 0, _headerData.RegistrationFee, string.Empty, 0, 0,_headerData.RegistrationFee);
            }
         
            return ledgerrXEle;
        }

        /// <summary>
        /// Builds the Photo section with up to two PhotoData entries: MstId 1 for ImagePath and
        /// MstId 2 for FatherImagePath. A null or empty path adds no entry, so the section can be
        /// empty. The Photo attribute is left empty and only the path is stored.
        /// </summary>
        public XElement PreparePhotoDataXElement()
        {
            XElement photoDataXEle = new XElement("Photo");
            if (!string.IsNullOrEmpty(_headerData.ImagePath))
            {
                string imagePath = AppDomain.CurrentDomain.BaseDirectory;
                // Strips as many leading characters as the base directory has, without comparing
                // them, to keep a path relative to the application folder. For example, base
                // C:\App\ (7 characters) and image C:\App\Photos\a.jpg give Photos\a.jpg, which
                // the loader prefixes with the base directory again. A path shorter than the base
                // directory makes Remove throw ArgumentOutOfRangeException.
                string photoPath = _headerData.ImagePath.Remove(0, imagePath.Length);
               
                XElement eachPhoPhone =
                    new XElement("PhotoData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("MstId",1),
                        new XAttribute("PhotoPath", photoPath),
                        new XAttribute("Photo", "")
                    );
                photoDataXEle.Add(eachPhoPhone);
            }
            if (!string.IsNullOrEmpty(_headerData.FatherImagePath))
            {
                string imagePath = AppDomain.CurrentDomain.BaseDirectory;
                // The father's photo is stripped the same way, so its path must also start with
                // the base directory.
                string photoPath = _headerData.FatherImagePath.Remove(0, imagePath.Length);

                XElement eachPhoPhone =
                    new XElement("PhotoData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("MstId",2),
                        new XAttribute("PhotoPath", photoPath),
                        new XAttribute("Photo", "")
                    );
                photoDataXEle.Add(eachPhoPhone);
            }
            return photoDataXEle;
        }

        /// <summary>
        /// Resets the form for a fresh entry: strings become empty, numbers 0, Date and DOB the
        /// current time, and five selections become null. Branch, IncomeAccount, CashAccount,
        /// CardAccount, ByCard, RegistrationFee, both image paths, _transId and _menuItemId are not
        /// touched, so they carry over to the next entry.
        /// </summary>
        public void ClearingValues()
        {
            _headerData.StudentName = string.Empty;

            // Gender, Caste, AcademicYear, Group and OptionalSub become null here. They must be
            // chosen again before the header or general info builders run, since those builders
            // read their Id.
            _headerData.Gender = null;
            _headerData.Caste = null;

            _headerData.AcademicYear = null;
            _headerData.Group = null;
            _headerData.OptionalSub = null;

            // Date and DOB are set to the current time rather than a blank date. Age is set to 0
            // on its own and is not derived from DOB.
            _headerData.Date = DateTime.Now;

            _headerData.DOB = DateTime.Now;
            _headerData.Age = 0;
            _headerData.Father = string.Empty;
            _headerData.Guardian = string.Empty;
            _headerData.AadharCardNo = string.Empty;
            _headerData.StudentmobileNo = string.Empty;
            _headerData.FathermobileNo = string.Empty;
            _headerData.MothermobileNo = string.Empty;
            _headerData.SubCaste = string.Empty;
            _headerData.CertificateNo = string.Empty;
            _headerData.IncomeCertificateNo = string.Empty;
            _headerData.ExtraActivity = string.Empty;
            _headerData.GamesAndSports = string.Empty;
            _headerData.SSCHTNo = string.Empty;
            _headerData.InterHTNo = string.Empty;
            _headerData.QualifyingExam = string.Empty;
            _headerData.PreviousGroup = string.Empty;
            _headerData.Medium = string.Empty;
            _headerData.MarksInEnglish = 0;
            _headerData.PassedInOneAttempt = string.Empty;
            _headerData.Mother = string.Empty;
            _headerData.Profession = string.Empty;
            _headerData.BloodGroup = string.Empty;
            _headerData.IdentityMark1 = string.Empty;
            _headerData.IdentityMark2 = string.Empty;
            _headerData.Document1 = string.Empty;
            _headerData.Document2 = string.Empty;
            _headerData.Height = 0;
            _headerData.Weight = 0;
            _headerData.MotherTongue = string.Empty;
            _headerData.Sibblings = string.Empty;
            _headerData.Nationality = string.Empty;
            _headerData.Address1 = string.Empty;
            _headerData.Address2 = string.Empty;
            _headerData.Address3 = string.Empty;
            _headerData.City = string.Empty;
            _headerData.State = string.Empty;
            _headerData.Country = string.Empty;
            _headerData.PIN = string.Empty;
            _headerData.MobileNo = string.Empty;
            _headerData.Email = string.Empty;
            _headerData.PreviousClass = string.Empty;
            _headerData.PreviousInstitute = string.Empty;
            _headerData.MarksObtained = 0;
            _headerData.MarksPercentage = 0;
            _headerData.Grade = string.Empty;
            _headerData.Remarks = string.Empty;
            // VoucherSeries and VoucherNo are cleared as well, although no builder in this class
            // writes them.
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;

            _headerData.MartialStatus = string.Empty;
            _headerData.AnnualIncome = string.Empty;
            _headerData.TestHTNo = string.Empty;
            _headerData.MarksinEntranceTest = string.Empty;

        }

        /// <summary>
        /// Loads a saved record by sending each section, by name, to the Header, GeneralInfo or
        /// RoomReservation reader, and skips sections with any other name. This variant reads
        /// Guardian into Guardian through GeneralInfoFillingValues and loads no other info or
        /// photos. editMode is passed on to HeaderFillingValues.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Sections are read as grandchildren of editedDataXEle, one level below each of its
            // direct children.
            foreach (XElement headerLevel in editedDataXEle.Elements())
            {
                foreach (XElement underThisheaderLevelEle in headerLevel.Elements())
                {

                    if (underThisheaderLevelEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(underThisheaderLevelEle, editMode);
                    }
                    else if (underThisheaderLevelEle.Name.ToString() == "GeneralInfo")
                    {
                        GeneralInfoFillingValues(underThisheaderLevelEle);
                    }
                    else if (underThisheaderLevelEle.Name.ToString() == "RoomReservation")
                    {
                        AddressFillingValues(underThisheaderLevelEle);
                    }

                }
            }
        }

        /// <summary>
        /// Loader that matches the New builder: GeneralInfo goes to
        /// StudentGeneralInfoFillingValues, and GeneralOtherInfo and Photo sections are handled as
        /// well. Sections are processed in document order, so a later section with the same name
        /// overwrites what an earlier one set.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoNew(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement headerLevel in editedDataXEle.Elements())
            {
                foreach (XElement underThisheaderLevelEle in headerLevel.Elements())
                {

                    if (underThisheaderLevelEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(underThisheaderLevelEle, editMode);
                    }
                    else if (underThisheaderLevelEle.Name.ToString() == "GeneralInfo")
                    {
                        StudentGeneralInfoFillingValues(underThisheaderLevelEle);
                    }
                    else if (underThisheaderLevelEle.Name.ToString() == "GeneralOtherInfo")
                    {
                        StudentGeneralOtherInfoFillingValues(underThisheaderLevelEle);
                    }
                    else if (underThisheaderLevelEle.Name.ToString() == "RoomReservation")
                    {
                        AddressFillingValues(underThisheaderLevelEle);
                    }

                    else if (underThisheaderLevelEle.Name.ToString() == "Photo")
                    {
                        // Photo entries are told apart by MstId: 1 is the student photo and 2 the
                        // father's. An entry without MstId falls back to its position, and any
                        // other entries are ignored.
                        int iCnt = 0;
                        foreach (XElement dataXele in underThisheaderLevelEle.Elements())
                        {
                            iCnt++;
                            // A MstId that is present but not numeric makes Convert.ToInt32 throw
                            // FormatException. A matching entry that has no PhotoPath throws
                            // NullReferenceException below.
                            int photoRole = dataXele.Attribute("MstId") != null ? Convert.ToInt32(dataXele.Attribute("MstId").Value) : iCnt;
                            if (photoRole == 1)
                            {
                                string path = dataXele.Attribute("PhotoPath").Value;
                                // The stored relative path is checked under the base directory. The
                                // form path is set to the base directory plus that path only if the
                                // check passes, and otherwise the previous image path is left in place.
                                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + path))
                                {
                                    _headerData.ImagePath = AppDomain.CurrentDomain.BaseDirectory + path;
                                }
                            }
                            else if(photoRole==2)
                            {
                                string path = dataXele.Attribute("PhotoPath").Value;
                                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + path))
                                {
                                    // The father's photo uses the same existence check, so
                                    // FatherImagePath keeps its earlier value when the file is not
                                    // found.
                                    _headerData.FatherImagePath = AppDomain.CurrentDomain.BaseDirectory + path;
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Fills header fields from each child of the Header section, so with several children the
        /// last one wins. Outside edit mode, _transId becomes 0 and Date becomes now while the
        /// other loaded values are kept, so later builder calls emit TransId 0.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement eachXele in headerXEle.Elements())
            {
                if (editMode)
                {
                    // In edit mode the TransId and Date attributes must be present, and they must
                    // parse as a long and a date.
                    _transId = Convert.ToInt64(eachXele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(eachXele.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // Each id is fetched through the helper and then passed, with its list, to
                // ValidateWithGivenIdAndList, whose result replaces the selection. AgentId is
                // resolved against ClassList into Group and TransporterId against
                // OptionalSubjectsList. BranchId, PriceListId, AgentId, TransporterId and
                // AccountId must all be present, since .Value on a missing attribute throws
                // NullReferenceException.
                CommonMstData temBranch = lh.GetMasterDataFromDataBaseUsingMstId
                    (eachXele.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(temBranch, BranchList);

                CommonMstData temPriceList = lh.GetMasterDataFromDataBaseUsingMstId
                    (eachXele.Attribute("PriceListId").Value);
                _headerData.AcademicYear = lh.ValidateWithGivenIdAndList(temPriceList, AcademicYearList);

                CommonMstData temAgent = lh.GetMasterDataFromDataBaseUsingMstId
                   (eachXele.Attribute("AgentId").Value);
                _headerData.Group = lh.ValidateWithGivenIdAndList(temAgent, ClassList);

                CommonMstData temTransporter = lh.GetMasterDataFromDataBaseUsingMstId
                   (eachXele.Attribute("TransporterId").Value);
                _headerData.OptionalSub = lh.ValidateWithGivenIdAndList(temTransporter, OptionalSubjectsList);

                CommonMstData temAccount = lh.GetMasterDataFromDataBaseUsingMstId
                   (eachXele.Attribute("AccountId").Value);
                _headerData.IncomeAccount = lh.ValidateWithGivenIdAndList(temAccount, IncomeAccountList);

                // ContraAccountId and VATAccountId are optional: when either is absent or not
                // positive, the current CashAccount or CardAccount is kept. For example,
                // ContraAccountId 0 leaves CashAccount as it was. A present but non-numeric value
                // throws FormatException.
                if (eachXele.Attribute("ContraAccountId") != null && Convert.ToInt64(eachXele.Attribute("ContraAccountId").Value) > 0)
                {
                    CommonMstData temContraAccount = lh.GetMasterDataFromDataBaseUsingMstId
                   (eachXele.Attribute("ContraAccountId").Value);
                    _headerData.CashAccount = lh.ValidateWithGivenIdAndList(temContraAccount, CashAccountList);
                }

                if (eachXele.Attribute("VATAccountId") != null && Convert.ToInt64(eachXele.Attribute("VATAccountId").Value) > 0)
                {
                    CommonMstData temVATAccount = lh.GetMasterDataFromDataBaseUsingMstId
                   (eachXele.Attribute("VATAccountId").Value);
                    _headerData.CardAccount = lh.ValidateWithGivenIdAndList(temVATAccount, CardAccountList);
                }

                // RefBillNo, LRNo, Broker, Waybill, Vehicle, Driver, Remarks and ExchangeRate must
                // be present. Driver and ExchangeRate must parse as decimals, or Convert throws
                // FormatException.
                _headerData.CertificateNo = eachXele.Attribute("RefBillNo").Value;
                _headerData.IncomeCertificateNo = eachXele.Attribute("LRNo").Value;

                _headerData.StudentName = eachXele.Attribute("Broker").Value;
                _headerData.AadharCardNo = eachXele.Attribute("Waybill").Value;
                _headerData.StudentmobileNo = eachXele.Attribute("Vehicle").Value;
                _headerData.MarksInEnglish = Convert.ToDecimal(eachXele.Attribute("Driver").Value);

                _headerData.Remarks= eachXele.Attribute("Remarks").Value;
                _headerData.RegistrationFee = Convert.ToDecimal(eachXele.Attribute("ExchangeRate").Value);

                // WarehouseId carries ByCard, and ByCard keeps its value if the attribute is
                // absent. A present value that is not an integer makes TryParse give 0, which
                // selects the cash account in GetLedgerDataXElement.
                if (eachXele.Attribute("WarehouseId") != null)
                {
                    int byCard = 0;
                    int.TryParse(eachXele.Attribute("WarehouseId").Value, out byCard);
                    _headerData.ByCard = byCard;
                }
            }
        }

        /// <summary>
        /// Reads the section written by PrepareOtherInfoDataXele back into the form. Only the first
        /// child is used, because the loop breaks after it, and an empty section changes nothing.
        /// Every attribute named here must be present.
        /// </summary>
        public void StudentGeneralOtherInfoFillingValues(XElement headerXEle)
        {
            foreach (XElement eachXele in headerXEle.Elements())
            {
                _headerData.MartialStatus = eachXele.Attribute("MartialStatus").Value;
                _headerData.AnnualIncome = eachXele.Attribute("AccountNo").Value;
                _headerData.TestHTNo = eachXele.Attribute("PAN").Value;
                _headerData.MarksinEntranceTest = eachXele.Attribute("DrivingLicenseNo").Value;
                _headerData.ExtraActivity = eachXele.Attribute("FirstName").Value;
                _headerData.GamesAndSports = eachXele.Attribute("LastName").Value;
                _headerData.SSCHTNo = eachXele.Attribute("PFNumber").Value;
                _headerData.InterHTNo = eachXele.Attribute("ESINumber").Value;
                _headerData.QualifyingExam = eachXele.Attribute("Spouse").Value;
                _headerData.PreviousGroup = eachXele.Attribute("BloodGroup").Value;
                _headerData.Medium = eachXele.Attribute("Nationality").Value;


                break;
            }
        }

        /// <summary>
        /// Reads the general info section and puts the Guardian attribute into FathermobileNo,
        /// matching GetStudentGeneralInfoNewDataXEle. Gender and Caste are resolved by their stored
        /// value against GenderList and CasteList through the helper. Each child is applied in
        /// turn, so the last one wins.
        /// </summary>
        public void StudentGeneralInfoFillingValues(XElement headerXEle)
        {
            foreach (XElement eachXele in headerXEle.Elements())
            {
                // DOB, Age, Height and Weight are parsed with Convert and throw FormatException on
                // text that does not parse. Age must also fit in an int.
                _headerData.DOB = Convert.ToDateTime(eachXele.Attribute("DOB").Value);
                _headerData.Age = Convert.ToInt32(eachXele.Attribute("Age").Value);

                _headerData.Gender = lh.GetCommonMstDataByGivenList(eachXele.Attribute("Gender").Value, GenderList);

                _headerData.Father = eachXele.Attribute("Father").Value;
               
                _headerData.FathermobileNo = eachXele.Attribute("Guardian").Value;
                _headerData.Mother = eachXele.Attribute("Mother").Value;
                _headerData.Profession = eachXele.Attribute("Profession").Value;
                _headerData.BloodGroup = eachXele.Attribute("BloodGroup").Value;
                _headerData.IdentityMark1 = eachXele.Attribute("IdentityMark1").Value;
                _headerData.IdentityMark2 = eachXele.Attribute("IdentityMark2").Value;
                _headerData.Document1 = eachXele.Attribute("Document1").Value;
                _headerData.Document2 = eachXele.Attribute("Document2").Value;
                _headerData.Height = Convert.ToDecimal(eachXele.Attribute("Height").Value);
                _headerData.Weight = Convert.ToDecimal(eachXele.Attribute("Weight").Value);
                _headerData.MotherTongue = eachXele.Attribute("MotherTongue").Value;
                _headerData.Sibblings = eachXele.Attribute("Sibblings").Value;
                _headerData.Nationality = eachXele.Attribute("Nationality").Value;

                _headerData.Caste = lh.GetCommonMstDataByGivenList(eachXele.Attribute("Caste").Value, CasteList);
            }
        }

        /// <summary>
        /// Same as StudentGeneralInfoFillingValues, except that Guardian goes into the Guardian
        /// property, matching GetStudentGeneralInfoDataXEle. FathermobileNo is left untouched.
        /// </summary>
        public void GeneralInfoFillingValues(XElement headerXEle)
        {
            foreach (XElement eachXele in headerXEle.Elements())
            {
                _headerData.DOB = Convert.ToDateTime(eachXele.Attribute("DOB").Value);
                _headerData.Age =Convert.ToInt32(eachXele.Attribute("Age").Value);

                _headerData.Gender = lh.GetCommonMstDataByGivenList(eachXele.Attribute("Gender").Value, GenderList);

                _headerData.Father = eachXele.Attribute("Father").Value;
                _headerData.Guardian = eachXele.Attribute("Guardian").Value;
                _headerData.Mother = eachXele.Attribute("Mother").Value;
                _headerData.Profession = eachXele.Attribute("Profession").Value;
                _headerData.BloodGroup = eachXele.Attribute("BloodGroup").Value;
                _headerData.IdentityMark1 = eachXele.Attribute("IdentityMark1").Value;
                _headerData.IdentityMark2 = eachXele.Attribute("IdentityMark2").Value;
                _headerData.Document1 = eachXele.Attribute("Document1").Value;
                _headerData.Document2 = eachXele.Attribute("Document2").Value;
                _headerData.Height = Convert.ToDecimal(eachXele.Attribute("Height").Value);
                _headerData.Weight = Convert.ToDecimal(eachXele.Attribute("Weight").Value);
                _headerData.MotherTongue = eachXele.Attribute("MotherTongue").Value;
                _headerData.Sibblings = eachXele.Attribute("Sibblings").Value;
                _headerData.Nationality = eachXele.Attribute("Nationality").Value;

                _headerData.Caste = lh.GetCommonMstDataByGivenList(eachXele.Attribute("Caste").Value, CasteList);
            }
        }

        /// <summary>
        /// Reverses GetRoomReservationDataXElement: Age goes into State, Phone into Grade,
        /// ReservationTime into Country, and Name and LastName into the previous class and
        /// institute. RoomRent and DiscRate must parse as decimals to become the marks and
        /// percentage. Every child is applied, so the last one wins.
        /// </summary>
        public void AddressFillingValues(XElement headerXEle)
        {
            foreach (XElement eachXele in headerXEle.Elements())
            {
                _headerData.Address1 = eachXele.Attribute("Address1").Value;
                _headerData.Address2 = eachXele.Attribute("Address2").Value;
                _headerData.Address3 = eachXele.Attribute("ComingFrom").Value;
                _headerData.City = eachXele.Attribute("City").Value;
                _headerData.PIN = eachXele.Attribute("Pin").Value;
                _headerData.MobileNo = eachXele.Attribute("Mobile").Value;
                _headerData.Email = eachXele.Attribute("Email").Value;
                _headerData.State = eachXele.Attribute("Age").Value;
                _headerData.Country = eachXele.Attribute("ReservationTime").Value;
                _headerData.PreviousClass = eachXele.Attribute("Name").Value;
                _headerData.PreviousInstitute = eachXele.Attribute("LastName").Value;
                _headerData.Grade = eachXele.Attribute("Phone").Value;
                _headerData.MarksObtained = Convert.ToDecimal(eachXele.Attribute("RoomRent").Value);
                _headerData.MarksPercentage = Convert.ToDecimal(eachXele.Attribute("DiscRate").Value);
                _headerData.PassedInOneAttempt = eachXele.Attribute("Remarks").Value;


            }
        }
    }
}
