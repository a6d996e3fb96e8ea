/*
 * Holds the state of an admission form: one header record, a list of fee rows and a single summary
 * row. The constructor loads the pick lists through ListHelper. The filling methods read XML
 * elements, turn their Id attributes into entries from those lists, and write the results into
 * _headerData or new rows in _bodyDataSource. The Get...XElement methods then turn the same state
 * back into XML. UpdateSummaryData totals the rows into the summary object, and the two validation
 * methods check the header and the row count.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// Keeps form state in public fields, so callers read and write _headerData, the lists and the
    /// row collections directly.
    /// </summary>
    public class UkraineBeforeAdmissionViewModel
    {
        private ListHelper lh;
        /// <summary>
        /// Shared by every filling and serializing method; each method overwrites only the
        /// properties it handles and leaves the rest as they were.
        /// </summary>
        public ApplicationFormHeaderData _headerData;
        public List<CommonMstData> GenderList;
        public List<CommonMstData> CountriesList;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> AdmissionTypeList;
        public List<CommonMstData> UniversitiesList;
        public List<CommonMstData> JoiningYearsList;
        public List<CommonMstData> CoursesList;
        public List<CommonMstData> FeeStructuresList;
        private List<CommonMstData> FeecomponentsList;
        public  List<CommonMstData> AcademicYearsList;
        /// <summary>
        /// The one summary row; it is the same instance held in _summaryDataSource, and
        /// UpdateSummaryData rewrites its totals in place.
        /// </summary>
        public UkraineStudentAdmissionBodyData _summaryData;
        public List<string> enquiryNoList;
        private int _menuItemId;
        /// <summary>
        /// Written back by HeaderFillingValues (the parsed TransId in edit mode, otherwise 0) and
        /// emitted in every XML element this class builds.
        /// </summary>
        public int _transId;
        private string _vs;
        private int _userId;
        public ObservableCollection<UkraineStudentAdmissionBodyData> _bodyDataSource;
        public ObservableCollection<UkraineStudentAdmissionBodyData> _summaryDataSource;

        /// <summary>
        /// All pick lists are loaded here, once per instance, so lookups in the filling methods
        /// only find entries that were present at construction.
        /// </summary>
        public UkraineBeforeAdmissionViewModel(int menuItemId, int transId, string vs, int userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;
            _headerData = new ApplicationFormHeaderData();
            _summaryData = new UkraineStudentAdmissionBodyData();
            _bodyDataSource = new ObservableCollection<UkraineStudentAdmissionBodyData>();
            _summaryDataSource = new ObservableCollection<UkraineStudentAdmissionBodyData>();
            // Adds the summary object itself rather than a copy, so later changes from
            // UpdateSummaryData show up through this collection without adding it again.
            _summaryDataSource.Add(_summaryData);
            lh = new ListHelper();
            GenderList = lh.GetCommonMstDataList(MstTypeId.Gender);
            CountriesList = lh.GetCommonMstDataList(MstTypeId.PrefCountry);
            CoursesList = lh.GetCommonMstDataList(MstTypeId.Course);
            // Branches are PartyMstData rather than CommonMstData, so every branch match below
            // compares BaseData.Id instead of Id.
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.Branch);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Emp);
            AdmissionTypeList = lh.GetCommonMstDataList(MstTypeId.AdmissionType);
            UniversitiesList = lh.GetCommonMstDataList(MstTypeId.SchoolOrUniversity);
            JoiningYearsList = lh.GetCommonMstDataList(MstTypeId.AcdemicYear);
            // Unlike the other lists, this one is created empty here and not loaded from
            // ListHelper.
            FeeStructuresList = new List<CommonMstData>();
            FeecomponentsList = lh.GetCommonMstDataList(MstTypeId.FeeComponent);
            AcademicYearsList = lh.GetCommonMstDataList(MstTypeId.Year);
            enquiryNoList = new List<string>();
        }
        public bool HeaderValidation()
        {
            // Returns true only when a branch and a fee structure are chosen with positive Ids and
            // both Status and Name are non-empty; no other header field is checked here.
            if (_headerData.Branch != null && _headerData.Branch.BaseData.Id > 0 && 
                _headerData.FeeStructure != null && _headerData.FeeStructure.Id > 0 &&
                !string.IsNullOrEmpty(_headerData.Status) &&
                !string.IsNullOrEmpty(_headerData.Name) )
                  
            {
                return true;
            }
            return false;
        }
  
        public bool BodyValidation()
        {
            // True as soon as there is at least one row, even if every row has Amt 0 and
            // GetFeeComponentsDataXEle would emit no FeeComponentData at all.
            if (_bodyDataSource.Count > 0)
            {
                return true;
            }
            return false;
        }
        public List<CommonMstData> GetCountryFilterDataList(XElement dataXEle)
        {
            // Builds one result per child element, in document order, so repeated CountryId values
            // give repeated entries.
            List<CommonMstData> countryDataList = new List<CommonMstData>();
           
            foreach (XElement xele in dataXEle.Elements())
            {
                // Takes the first session entry whose Id equals the parsed CountryId; for
                // CountryId="7" that is the entry with Id 7. If nothing matches, indexing [0] on
                // the empty list throws, and a missing attribute throws when .Value is read.
                CommonMstData countryData = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(xele.Attribute("CountryId").Value))).ToList()[0];
                countryDataList.Add(countryData);
            }
            return countryDataList;
        }
        /// <summary>
        /// Returns a new one-item list on each call, so callers get a fresh list every time.
        /// </summary>
        public List<string> Status()
        {
            List<string> status = new List<string>();
            status.Add("Admission Pending");
            return status;
        }
        /// <summary>
        /// Works like GetCountryFilterDataList but reads CourseId, and it throws in the same way
        /// when no session entry matches or the attribute is missing.
        /// </summary>
        public List<CommonMstData> GetCourseFilterDataList(XElement dataXEle)
        {
            List<CommonMstData> courseDataList = new List<CommonMstData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                CommonMstData courseData = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(xele.Attribute("CourseId").Value))).ToList()[0];
                courseDataList.Add(courseData);
            }
            return courseDataList;
        }
        /// <summary>
        /// Fills the header from every child element in turn, so with several children the last one
        /// wins for each field it sets.
        /// </summary>
        public void EnquiryInfoFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
               
                {
                    // BranchId is parsed for every child; a missing or non-numeric attribute
                    // throws here before any other field of that child is read.
                    var selectedBranches = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(headerDataXEle.Attribute("BranchId").Value))).ToList();
                    // ToList never returns null, so the null test is always true; only the Count
                    // check decides, and with no match the previous Branch stays.
                    if (selectedBranches != null && selectedBranches.Count > 0)
                    { _headerData.Branch = selectedBranches[0]; }
                    int executiveId = Convert.ToInt32(headerDataXEle.Attribute("ExecutiveId").Value);
                    // An Id of 0 or less is treated as not chosen and leaves the current Executive
                    // as it was; the joining year and gender blocks below follow the same rule.
                    if (executiveId > 0)
                    {
                        var selectedExecutives = ExecutiveList.Where(x => x.Id.Equals(executiveId)).ToList();


                        if (selectedExecutives != null && selectedExecutives.Count > 0)
                        { _headerData.Executive = selectedExecutives[0]; }
                    }
                    int joiningYearId = Convert.ToInt32(headerDataXEle.Attribute("JoiningYearId").Value);
                    if (joiningYearId > 0)
                    {
                        var selectedJoiningYears = JoiningYearsList.Where(x => x.Id.Equals(joiningYearId)).ToList();


                        if (selectedJoiningYears != null && selectedJoiningYears.Count > 0)
                        { _headerData.JoiningYear = selectedJoiningYears[0]; }
                    }
                  
                    int genderId = Convert.ToInt32(headerDataXEle.Attribute("GenderId").Value);
                    if (genderId > 0)
                    {
                        var selectedGenders = GenderList.Where(x => x.Id.Equals(genderId)).ToList();
                        if (selectedGenders != null && selectedGenders.Count > 0)
                        { _headerData.Gender = selectedGenders[0]; }
                    }
                  
                   }
                   
                // These plain text fields sit outside the lookup block and are always overwritten.
                // A DOB that Convert.ToDateTime cannot parse throws, leaving the fields before it
                // already set.
                _headerData.Name = headerDataXEle.Attribute("Name").Value;
                _headerData.DOB = Convert.ToDateTime(headerDataXEle.Attribute("DOB").Value);
                _headerData.NameoftheParent = headerDataXEle.Attribute("Father").Value;
                _headerData.Occupation = headerDataXEle.Attribute("Occupation").Value;
                _headerData.Nationality = headerDataXEle.Attribute("Nationality").Value;

            }
        }

        public void UpdateSummaryData()
        {
            // Each total is the plain sum over all rows, including rows with Amt 0; for rows with
            // Amt 100 and 250, Amt becomes 350.
            _summaryData.FeeAmt = _bodyDataSource.Sum(x => x.FeeAmt);
            _summaryData.FeeAmtInRs = _bodyDataSource.Sum(x => x.FeeAmtInRs);
            _summaryData.Amt = _bodyDataSource.Sum(x => x.Amt);
        }
        public XElement GetStudentInfoDataXElement()
        {

            // Produces StudentInfo/StudentInfoData with the attributes StudentInfoFillingValues
            // reads back. GenderId is taken from Gender.Id, so Gender must already be set.
            XElement studentInfoXEle = new XElement("StudentInfo",
                                      new XElement("StudentInfoData",
                                     new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("EnquiryNo", _headerData.EnquiryNo),
                                       new XAttribute("GenderId", _headerData.Gender.Id),
                                       new XAttribute("DOB", _headerData.DobAsString),
                                       new XAttribute("StudentName", _headerData.Name),
                                       new XAttribute("PlaceofBirth", _headerData.PlaceofBirth),
                                       new XAttribute("Nationality", _headerData.Nationality),
                                       new XAttribute("Father", _headerData.NameoftheParent),
                                       new XAttribute("Occupation", _headerData.Occupation)));
            return studentInfoXEle;
            
        }
        public XElement GetHeaderDataXElement()
        {
            // Produces Header/HeaderData, whose attribute names match what HeaderFillingValues
            // parses. Branch, Executive, JoiningYear, University, CjCountry, Courses and
            // FeeStructure are all dereferenced, so each must be set before this is called.
            XElement headerXEle = new XElement("Header",
                                        new XElement("HeaderData",

                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("Date", _headerData.DateAsString),
                                       new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                       new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                       new XAttribute("JoiningYearId", _headerData.JoiningYear.Id),
                                       new XAttribute("EnquiryNo", _headerData.EnquiryNo),
                                       new XAttribute("UniversityId", _headerData.University.Id),
                                      new XAttribute("CountryId", _headerData.CjCountry.Id),
                                       new XAttribute("CourseId", _headerData.Courses.Id),
                                       new XAttribute("FeeStructureId", _headerData.FeeStructure.Id),
                                       new XAttribute("Status", _headerData.Status),
                                     
                                       new XAttribute("Remarks", _headerData.Remarks)));
            return headerXEle;
        }
        public XElement GetFeeComponentsDataXEle()
        {

            XElement voucherAccountsXEle = new XElement("FeeComponents");

            // Counts only rows that are emitted, so RNo stays contiguous: rows with Amt 50, 0 and
            // 30 become RNo 1 and RNo 2.
            int rNo = 0;
            foreach (UkraineStudentAdmissionBodyData item in _bodyDataSource)
            {
                // Rows with Amt 0 or less are left out of the XML entirely.
                if (item.Amt > 0)
                {
                    rNo++;
                    // Every emitted row must have AcademicYear, FeeComponent, Account and
                    // PaymentAccount set, because their Ids are read without a null check.
                    XElement accountXEle = new XElement("FeeComponentData",

                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RNo", rNo),
                                         new XAttribute("EnquiryNo", _headerData.EnquiryNo),
                                        new XAttribute("AcademicYearId", item.AcademicYear.Id),
                                        new XAttribute("FeeComponentId", item.FeeComponent.Id),
                                        new XAttribute("Currency", item.Currency),
                                         new XAttribute("ExchangeRate", item.ExchangeRate),
                                        new XAttribute("AccountId", item.Account.BaseData.Id),
                                        new XAttribute("FeeAmount", item.FeeAmt),
                                          new XAttribute("FeeAmountInRs", item.FeeAmtInRs),
                                        new XAttribute("Amount", item.Amt),
                                         new XAttribute("PaymentMode", item.PaymentMode),
                                        new XAttribute("PaymentAccountId", item.PaymentAccount.BaseData.Id),
                                        new XAttribute("InstrumentType", item.InstrumentType),
                                         new XAttribute("InstrumentNo", item.InstrumentNo),
                                        new XAttribute("InstrumentDate", item.InstrumentDateAsString),
                                         new XAttribute("InstrumentDetails", item.InstrumentDetails),
                                         new XAttribute("LineInfo", item.LineInfo));
                    voucherAccountsXEle.Add(accountXEle);
                }
            }
            return voucherAccountsXEle;

        }
        /// <summary>
        /// Expects a wrapper whose children each contain Student, Header or FeeCollection elements;
        /// each one is handled by name, and any other name is ignored.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle,
            bool requiredClear, bool editMode, List<XElement> dataXEleList)
        {
            foreach (XElement fromDB in editedDataXEle.Elements())
            {
                foreach (XElement xele in fromDB.Elements())
                {
                    if (xele.Name.ToString() == "Student")
                    {
                        StudentInfoFillingValues(xele);
                    }
                    else if (xele.Name.ToString() == "Header")
                    {
                        // editMode decides whether the stored TransId and Date are kept, or
                        // whether the header is treated as a new entry.
                        HeaderFillingValues(xele, editMode);
                    }
                    else if (xele.Name.ToString() == "FeeCollection")
                    {
                        // Rows are appended to _bodyDataSource, so rows already in it stay, and
                        // loading the same data twice gives duplicate rows.
                        BodyFillingValues(xele, dataXEleList);
                    }

                }
            }
        }
      

        /// <summary>
        /// Unlike EnquiryInfoFillingValues, this reads StudentName and PlaceofBirth and sets Gender
        /// through the helper lookup with no positive-Id guard.
        /// </summary>
        private void StudentInfoFillingValues(XElement headerXEle)
        {
            foreach (XElement studentXEle in headerXEle.Elements())
            {
                _headerData.Gender = lh.GetCommonMstDataByGivenList(studentXEle.Attribute("GenderId").Value, GenderList);
                _headerData.DOB = Convert.ToDateTime(studentXEle.Attribute("DOB").Value);
                _headerData.Name = studentXEle.Attribute("StudentName").Value;
                _headerData.PlaceofBirth = studentXEle.Attribute("PlaceofBirth").Value;
                _headerData.Nationality = studentXEle.Attribute("Nationality").Value;
                _headerData.NameoftheParent = studentXEle.Attribute("Father").Value;
                _headerData.Occupation = studentXEle.Attribute("Occupation").Value;


            }
        }
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the TransId and Date come from the data. Otherwise _transId becomes
                // 0 and the date becomes now, so the header serialized later carries TransId 0.
                if (editMode)
                {
                    _transId = Convert.ToInt32(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("BranchId").Value, BranchList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.University = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("UniversityId").Value, UniversitiesList);
                _headerData.Courses = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("CourseId").Value, CoursesList);
                _headerData.CjCountry = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("CountryId").Value, CountriesList);
                _headerData.JoiningYear = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("JoiningYearId").Value, JoiningYearsList);
                // The lookup runs against FeeStructuresList, which the constructor leaves empty,
                // so what it finds depends on what callers have added to that list.
                _headerData.FeeStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("FeeStructureId").Value, FeeStructuresList);
                // Status is the only optional attribute here: when it is absent the earlier Status
                // stays. Every other attribute read here must be present, or .Value throws.
                if (headerDataXEle.Attribute("Status")!=null)
                {
                    _headerData.Status = headerDataXEle.Attribute("Status").Value;
                }
                
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                _headerData.EnquiryNo = headerDataXEle.Attribute("EnquiryNo").Value;
            }
        }
        private void BodyFillingValues(XElement accountsXEle, List<XElement> dataXEleList)
        {
            foreach (XElement detXEle in accountsXEle.Elements())
            {
                // Only FeeCollectionData children become rows; siblings with other names are
                // skipped.
                if (detXEle.Name.ToString() == "FeeCollectionData")
                {
                    UkraineStudentAdmissionBodyData data = new UkraineStudentAdmissionBodyData();
                    data.AcademicYear = lh.GetCommonMstDataByGivenList(detXEle.Attribute("AcademicYearId").Value, AcademicYearsList);
                    data.FeeComponent = lh.GetCommonMstDataByGivenList(detXEle.Attribute("FeeComponentId").Value, FeecomponentsList);
                    data.Currency = detXEle.Attribute("Currency").Value;
                    data.ExchangeRate = Convert.ToDecimal(detXEle.Attribute("ExchangeRate").Value);
                    data.FeeAmt = Convert.ToDecimal(detXEle.Attribute("FeeAmount").Value);
                    data.FeeAmtInRs = Convert.ToDecimal(detXEle.Attribute("FeeAmountInRs").Value);
                    // Amount is parsed as a whole number, so a value such as "1500.50" makes
                    // Convert.ToInt32 throw a FormatException.
                    data.Amt = Convert.ToInt32(detXEle.Attribute("Amount").Value);
                    // Finds the collection entries in dataXEleList whose FeeComponentId matches
                    // this row's fee component; every element in the list must have that
                    // attribute, or parsing throws.
                    var selectedCollectionData = dataXEleList.Where(x => Convert.ToInt64(x.Attribute("FeeComponentId").Value).Equals(data.FeeComponent.Id)).ToList();
                    if (selectedCollectionData != null && selectedCollectionData.Count>0)
                    {
                        // Each match overwrites ReceivedAmount, so only the last matching element
                        // counts. With PaidAmount 5000 and Amt 1000 it becomes 4000. When there is
                        // no match, ReceivedAmount keeps whatever value the new object starts
                        // with.
                        foreach (var item in selectedCollectionData)
                        {
                          int collectedAmt=  Convert.ToInt32(item.Attribute("PaidAmount").Value);
                            data.ReceivedAmount = collectedAmt - data.Amt;
                        }
                    }
                    // FeeAmtInRs is rounded to a whole number before the subtraction; with
                    // FeeAmtInRs 10000 and ReceivedAmount 4000 the Balance is 6000.
                    data.Balance = Convert.ToInt32(data.FeeAmtInRs) - data.ReceivedAmount;

                    data.LineInfo = detXEle.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(data);


                }
            }
        }

        /// <summary>
        /// Despite its name this returns nothing. It fills the student fields of _headerData from
        /// the given element itself, not from its children, and keeps the earlier Gender when
        /// GenderId is 0 or not found.
        /// </summary>
        public void GetStudentInfoDataXEle(XElement headerDataXEle)
        {
            int genderId = Convert.ToInt32(headerDataXEle.Attribute("GenderId").Value);
            if (genderId > 0)
            {
                var selectedGenders = GenderList.Where(x => x.Id.Equals(genderId)).ToList();
                if (selectedGenders != null && selectedGenders.Count > 0)
                { _headerData.Gender = selectedGenders[0]; }
            }

            _headerData.DOB = Convert.ToDateTime(headerDataXEle.Attribute("DOB").Value);
            _headerData.Name = headerDataXEle.Attribute("StudentName").Value;
            _headerData.PlaceofBirth = headerDataXEle.Attribute("PlaceofBirth").Value;
            _headerData.Nationality = headerDataXEle.Attribute("Nationality").Value;
            _headerData.NameoftheParent = headerDataXEle.Attribute("Father").Value;
            _headerData.Occupation = headerDataXEle.Attribute("Occupation").Value;
        }
        /// <summary>
        /// Reads a single element directly and sets only branch, executive, course, country,
        /// university, fee structure and status. Joining year, TransId, date, remarks and enquiry
        /// number are left unchanged. Status is required here, unlike in HeaderFillingValues.
        /// </summary>
        public void GetHeaderDetails(XElement headerDataXEle)
        {
            _headerData.Branch = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("BranchId").Value, BranchList);
            _headerData.Executive = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExecutiveId").Value, ExecutiveList);
            _headerData.Courses = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("CourseId").Value, CoursesList);
            _headerData.CjCountry = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("CountryId").Value, CountriesList);
            _headerData.University = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("UniversityId").Value, UniversitiesList);
            _headerData.FeeStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("FeeStructureId").Value, FeeStructuresList);
            _headerData.Status = headerDataXEle.Attribute("Status").Value;
        }

    }
}
