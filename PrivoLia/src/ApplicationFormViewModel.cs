/*
 * Keeps the state of a student application form and converts it to and from XML. The constructor
 * loads the lookup lists first, because the loaders later resolve saved ids against them. On save,
 * the builder methods turn the header, address, passport, course, marks, documents and fee rows
 * into XElement fragments. Every fragment carries the shared _transId and _mstData.Id. On load,
 * nested XML is walked and each section is sent by element name to a filler that copies attributes
 * back into the same objects. Validation methods gate the save, and the clearing methods reset
 * fields between entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using BrivaVio;
using TalleTor.Helpers;
using System.Windows.Media.Imaging;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.IO;

namespace PrivoLia
{
    /// <summary>
    /// The shown methods set properties on _headerData, _studentAddressData and
    /// _qualifyingExamDetailsData but never replace those instances after construction, so anything
    /// bound to them keeps seeing the current values.
    /// </summary>
    public class ApplicationFormViewModel
    {
        public ApplicationFormHeaderData _headerData;
        public ApplicationFormSubjectWiseMarksBodyData _bodyData;
        /// <summary>
        /// The constructor adds this same instance to _summaryDatasource. Changing its properties
        /// changes the single summary row shown by that collection.
        /// </summary>
        public ApplicationFormSubjectWiseMarksBodyData _summaryData;
        /// <summary>
        /// Totals row for the fee grid. UpdateSummaryData writes the column sums into this object
        /// in place. The constructor makes it the first item of
        /// _studentFeeComponentSummaryDataSource.
        /// </summary>
        public UkraineStudentAdmissionBodyData _studentFeeComponentSummaryData;
        public ObservableCollection<UkraineStudentAdmissionBodyData> _studentFeeComponentSummaryDataSource;
        /// <summary>
        /// Fee rows being edited. The FeeComponents, FeeReceivables, FCBody and Ledger builders and
        /// three validation methods all iterate this collection. GetBodyValues appends loaded rows
        /// to it without clearing it first.
        /// </summary>
        public ObservableCollection<UkraineStudentAdmissionBodyData> _studentFeeComponentDataSource;
        /// <summary>
        /// Subject-wise marks rows. The constructor seeds five subjects through AddSubjectsBody,
        /// and GetMarksDataXEle writes every row in collection order.
        /// </summary>
        public ObservableCollection<ApplicationFormSubjectWiseMarksBodyData> _bodyDatasource;
        public ObservableCollection<ApplicationFormSubjectWiseMarksBodyData> _summaryDatasource;
        public ObservableCollection<StudentAdmissionRequiredDocumentsBodyData> _requiredDocumentsBodyDataSource;
        /// <summary>
        /// Differs from FeecomponentsList only by letter case. This one holds body rows; the other
        /// holds master entries used for id lookups.
        /// </summary>
        public List<UkraineStudentAdmissionBodyData> feecomponentsList;
        public QualifyingExamDetailsData _qualifyingExamDetailsData;
        public UkraineStudentAddressData _studentAddressData;
        /// <summary>
        /// Its Id is written as MstId into every fragment except MstData.
        /// StudentInfoHeaderFillingValues sets it from XML only in edit mode.
        /// </summary>
        public CommonMstData _mstData;

        /// <summary>
        /// Searched by StudentGroupFillingValues to resolve a saved ParentId. The constructor does
        /// not fill it, so the group lookup uses whatever list has been assigned here.
        /// </summary>
        public List<MstType> GetGroupList;
        public List<CommonMstData> GenderList;
        public List<CommonMstData> CountriesList;
        public List<CommonMstData> MOIList;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> AdmissionTypeList;
        public List<CommonMstData> UniversitiesList;
        public List<CommonMstData> JoiningYearsList;
        public List<PartyMstData> paymentCashAccountList;
        public List<PartyMstData> paymentBankAccountList;
        public List<CommonMstData> CoursesList;
        /// <summary>
        /// The constructor does not load this list. StudentCourseDetailsHeaderFillingValues and
        /// GetHeaderDetails resolve FeeStructureId against whatever has been assigned to it.
        /// </summary>
        public List<CommonMstData> FeeStructuresList;
        /// <summary>
        /// Master fee component entries. GetBodyValues matches each saved FeeComponentId against
        /// this list.
        /// </summary>
        public List<CommonMstData> FeecomponentsList;
        public List<CommonMstData> StudentsList;
        public List<CommonMstData> AcademicYearsList;
        public List<CommonMstData> DocumentTypesList;
        /// <summary>
        /// Union of the party lists for every account type in AccountsGroup. GetBodyValues resolves
        /// a saved AccountId here and takes the first match.
        /// </summary>
        public List<PartyMstData> AccountList;
        /// <summary>
        /// Filled with four fixed strings. The ledger builder and FinancialPostingAccountValidation
        /// compare PaymentMode with exact, case-sensitive Equals against "Cash", "Online", "Cheque"
        /// and "DD", so these spellings must stay identical.
        /// </summary>
        public List<string> PaymentModeList;
        public List<string> statusList;
        /// <summary>
        /// Starts empty. StudentCourseDetailsHeaderFillingValues appends every EnquiryNo it reads,
        /// and repeated numbers are not removed.
        /// </summary>
        public List<string> enquiryNosList;

        /// <summary>
        /// Zero marks a transaction that has no saved id. HeaderFillingValues takes it from XML
        /// only when editing without an existing enquiry, and every builder writes it as TransId.
        /// </summary>
        public long _transId = 0;
        string _vs;
        int _userId;

        /// <summary>
        /// Shared by the constructor and the id-to-object lookups. StudentGroupFillingValues
        /// creates its own ListHelper instead.
        /// </summary>
        private ListHelper lh;

        public ApplicationFormViewModel(string vs,int userId)
        {
            _vs = vs;
            _userId = userId;
            _mstData = new CommonMstData();
            _headerData = new ApplicationFormHeaderData();
            feecomponentsList = new List<UkraineStudentAdmissionBodyData>();
            _studentFeeComponentDataSource = new ObservableCollection<UkraineStudentAdmissionBodyData>();

            _studentFeeComponentSummaryData = new UkraineStudentAdmissionBodyData();
            _studentFeeComponentSummaryDataSource = new ObservableCollection<UkraineStudentAdmissionBodyData>();
            // Adding the totals row straight after creating it means the summary grid has one row
            // from the start, and UpdateSummaryData only edits that row.
            _studentFeeComponentSummaryDataSource.Add(_studentFeeComponentSummaryData);

            _studentAddressData = new UkraineStudentAddressData();
            _qualifyingExamDetailsData = new QualifyingExamDetailsData();
            _bodyData = new ApplicationFormSubjectWiseMarksBodyData();

            _requiredDocumentsBodyDataSource = new ObservableCollection<StudentAdmissionRequiredDocumentsBodyData>();

            _bodyDatasource = new ObservableCollection<ApplicationFormSubjectWiseMarksBodyData>();

            _summaryData = new ApplicationFormSubjectWiseMarksBodyData();

            _summaryDatasource = new ObservableCollection<ApplicationFormSubjectWiseMarksBodyData>();
            // Same pattern as the fee summary: the marks summary collection holds the _summaryData
            // instance itself.
            _summaryDatasource.Add(_summaryData);

            // Each list is fetched once here. Later loads search these copies with Where, so an id
            // missing from a copy leaves the target property unchanged.
            lh = new ListHelper();
            GenderList = lh.GetCommonMstDataList(MstTypeId.Gender); //Gender
            CountriesList = lh.GetCommonMstDataList(MstTypeId.Countries);//Countries
            CoursesList = lh.GetCommonMstDataList(MstTypeId.Course);//Courses
            FeecomponentsList = lh.GetCommonMstDataList(MstTypeId.FeeComponents);//FeeComponents
            MOIList = lh.GetCommonMstDataList(MstTypeId.MediumOfInstructions);
            // Branch, cash and bank come from GetTop50PartyMstDataList as PartyMstData. Their id
            // sits under BaseData.Id, which is why the lookups and builders use Branch.BaseData.Id
            // rather than Id.
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.Branch);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            AdmissionTypeList = lh.GetCommonMstDataList(MstTypeId.CourseAdmissionType);
            UniversitiesList = lh.GetCommonMstDataList(MstTypeId.Universities);//Universitites
            JoiningYearsList = lh.GetCommonMstDataList(MstTypeId.JoiningYear);//JoningYears
            paymentCashAccountList = lh.GetTop50PartyMstDataList(MstTypeId.Cash);
            paymentBankAccountList = lh.GetTop50PartyMstDataList(MstTypeId.Bank);
            StudentsList = lh.GetCommonMstDataList(MstTypeId.Student);//Students
            AcademicYearsList = lh.GetCommonMstDataList(MstTypeId.AcademicYears);//Academic Years
            DocumentTypesList = lh.GetCommonMstDataList(MstTypeId.DocumentTypes);//DocumentTypes

            AccountList = new List<PartyMstData>();
            // One list is added per account type id. An entry returned under two types appears
            // twice, and lookups with [0] then take the first occurrence.
            foreach (int accMstTypeId in new MstTypeGroup().AccountsGroup)
            {
                List<PartyMstData> pmdList = lh.GetTop50PartyMstDataList(accMstTypeId);
                AccountList.AddRange(pmdList);
            }

            // Runs after _bodyDatasource exists and fills it with the five default subjects.
            AddSubjectsBody();
            PaymentModeList = GetPaymentModeList();
            statusList = StatusList();
            enquiryNosList = new List<string>();
        }

        /// <summary>
        /// Returns a new list on every call. Cash and Online take the posting path in the ledger
        /// and in validation, while Cheque and DD pass validation without a payment account.
        /// </summary>
        public List<string> GetPaymentModeList()
        {
            List<string> strList = new List<string>();
            strList.Add("Cash");
            strList.Add("Cheque");
            strList.Add("DD");
            strList.Add("Online");
            return strList;
        }

        /// <summary>
        /// Returns a new two-item list on each call.
        /// </summary>
        public List<string> StatusList()
        {
            List<string> strList = new List<string>();
            strList.Add("Admission Pending");
            strList.Add("Admitted");
            return strList;
        }

        /// <summary>
        /// Appends and does not clear. ClearingStudentMarksData empties the collection first to
        /// avoid duplicates. The max marks here, English 200 and the rest 150, are repeated in
        /// GetStudentMarksBodyValues, so both places must change together.
        /// </summary>
        private void AddSubjectsBody()
        {
            ApplicationFormSubjectWiseMarksBodyData sub1 = new ApplicationFormSubjectWiseMarksBodyData();
            sub1.Subjects = "English";
            sub1.MaxMarks = 200;
            _bodyDatasource.Add(sub1);

            ApplicationFormSubjectWiseMarksBodyData sub2 = new ApplicationFormSubjectWiseMarksBodyData();
            sub2.Subjects = "Physics";
            sub2.MaxMarks = 150;
            _bodyDatasource.Add(sub2);

            ApplicationFormSubjectWiseMarksBodyData sub3 = new ApplicationFormSubjectWiseMarksBodyData();
            sub3.Subjects = "Chemistry";
            sub3.MaxMarks = 150;
            _bodyDatasource.Add(sub3);

            ApplicationFormSubjectWiseMarksBodyData sub4 = new ApplicationFormSubjectWiseMarksBodyData();
            sub4.Subjects = "Botany";
            sub4.MaxMarks = 150;
            _bodyDatasource.Add(sub4);

            ApplicationFormSubjectWiseMarksBodyData sub5 = new ApplicationFormSubjectWiseMarksBodyData();
            sub5.Subjects = "Zoology";
            sub5.MaxMarks = 150;
            _bodyDatasource.Add(sub5);
        }

        /// <summary>
        /// For each child element, reads the DocumentTypeId attribute as text and resolves it
        /// through lh against DocumentTypesList. Rows are appended without clearing, so a second
        /// call adds a second set. A child without DocumentTypeId throws a NullReferenceException
        /// on Value.
        /// </summary>
        public void GetRequiredDocumentsDataList(XElement dataXEle)
        {
            foreach (XElement xEle in dataXEle.Elements())
            {
                StudentAdmissionRequiredDocumentsBodyData data = new StudentAdmissionRequiredDocumentsBodyData();

                data.DocumentType = lh.GetCommonMstDataByGivenList(xEle.Attribute("DocumentTypeId").Value, DocumentTypesList);

                _requiredDocumentsBodyDataSource.Add(data);
            }
        }

        #region Save to Database

        #region XML related stuff
        /// <summary>
        /// Builds the student master record. TypeId is fixed to Student, ParentId carries the
        /// chosen group, and Description carries the enquiry number. Unlike the other builders it
        /// takes mstId as a parameter instead of reading _mstData.Id. Name and Code are trimmed, so
        /// both must be non-null.
        /// </summary>
        public XElement MasterXElementData(long mstId)
        {
            // The date is formatted yyyy-MM-dd and the time HH:mm:ss, each read from its own
            // DateTime.Now call.
            string dateStr = System.DateTime.Now.ToString("yyyy-MM-dd");
            string timeStr = String.Format("{0:HH:mm:ss}", System.DateTime.Now);

            // UserId is taken from LoginUserSession._userId, not from the _userId passed to the
            // constructor.
            XElement dataXEle = new XElement("MstData",
                new XAttribute("MstId", mstId),
                new XAttribute("Name", this._headerData.Name.Trim()),
                new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Student)),
                new XAttribute("ParentId", this._headerData.Group.Id),
                new XAttribute("Code", this._mstData.Code.Trim()),
                new XAttribute("Description", this._headerData.EnquiryNo),
                new XAttribute("Inactive", this._mstData.Inactive),
                new XAttribute("GroupId", 0),
                new XAttribute("RoleId", this._mstData.RoleId),
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("CreatedDate", dateStr),
                new XAttribute("CreatedTime", timeStr)
                );

            return dataXEle;
        }

        /// <summary>
        /// Wraps one StudentGeneralInfoData element inside StudentGeneralInfo. Each single-record
        /// builder uses this outer-plus-one-child shape. Gender must be set, because its Id is read
        /// directly.
        /// </summary>
        public XElement GetStudentGeneralInfoDataXEle(int menuItemId)
        {
            // XAttribute throws ArgumentNullException for a null value. The clearing methods set
            // text fields to string.Empty, which keeps these attributes constructible after a
            // reset.
            XElement stDataXEle = new XElement("StudentGeneralInfo",
                new XElement("StudentGeneralInfoData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("MstId", this._mstData.Id),
                    new XAttribute("GenderId", this._headerData.Gender.Id),
                    new XAttribute("DOB", this._headerData.DobAsString),
                    new XAttribute("StudentName", this._headerData.Name),
                    new XAttribute("RefNo", string.Empty), 
                    new XAttribute("PlaceofBirth", this._headerData.PlaceofBirth),
                    new XAttribute("Nationality", this._headerData.Nationality),
                    new XAttribute("Father", this._headerData.NameoftheParent),
                    new XAttribute("Occupation",this._headerData.Occupation)
                )
            );

            return stDataXEle;
        }

        /// <summary>
        /// Maps DoorNo to Address1, Street to Address2, ZipCode to PIN and Telephone to OfficeNo.
        /// StudentAddressHeaderFillingValues reads the same names back. Country must be non-null
        /// because Country.Id is read.
        /// </summary>
        public XElement GetStudentAddressDataXEle(int menuItemId)
        {
            XElement stDataXEle = new XElement("StudentAddress",
                new XElement("StudentAddressData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("MstId", this._mstData.Id),
                    new XAttribute("Address1", this._studentAddressData.DoorNo),
                    new XAttribute("Address2", this._studentAddressData.Street),
                    new XAttribute("Address3", string.Empty),
                    new XAttribute("City", this._studentAddressData.City),
                    new XAttribute("PIN", this._studentAddressData.ZipCode),
                    new XAttribute("MobileNo", this._studentAddressData.Mobile),
                    new XAttribute("OfficeNo", this._studentAddressData.Telephone),
                    new XAttribute("Phone", string.Empty),
                    new XAttribute("ContactPerson", string.Empty),
                    new XAttribute("Email", this._studentAddressData.Email),
                    new XAttribute("State", this._studentAddressData.State),
                    new XAttribute("Country", this._studentAddressData.Country.Id),
                    new XAttribute("Religion", string.Empty),
                    new XAttribute("Nationality", string.Empty),
                    new XAttribute("Caste", 0)
                )
            );

            return stDataXEle;
        }

        /// <summary>
        /// The three passport dates go in as DateTime values, so XAttribute writes them in XML
        /// date-time format. StudentPassportInfoHeaderFillingValues parses them back with
        /// Convert.ToDateTime. JoiningYear must be set.
        /// </summary>
        public XElement GetPassportDataXEle(int menuItemId)
        {
            XElement stDataXEle = new XElement("Passport",
                new XElement("PassportData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("MstId", this._mstData.Id),
                    new XAttribute("PassportFileNo", this._headerData.PassportFileNo),
                    new XAttribute("PassportNo", this._headerData.PassportNumber),
                    new XAttribute("Place", this._headerData.Place),
                    new XAttribute("DateofSubmission", this._headerData.DateofSubmission),
                    new XAttribute("DateofIssue", this._headerData.DateofIssue),
                    new XAttribute("DateofExpiry", this._headerData.DateofExpiry),
                    new XAttribute("JoiningYear", this._headerData.JoiningYear.Id)
                )
            );

            return stDataXEle;
        }

        /// <summary>
        /// The year-of-pass properties are written under names ending in YearandMonthofPass, and
        /// the qualifying-exam filler reads those same names. Percentages are fixed at 0 and
        /// college fields are empty. Both medium-of-instruction objects must be non-null.
        /// </summary>
        public XElement GetQualifyingExamDetails(int menuItemId)
        {
            XElement stMDataXEle = new XElement("QualifyingExam",
                new XElement("QualifyingExamData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("MstId", this._mstData.Id),
                    new XAttribute("TenthNameoftheExamination", this._qualifyingExamDetailsData.TenthNameoftheExamination),
                    new XAttribute("TwelthNameoftheExamination", this._qualifyingExamDetailsData.TwelthNameoftheExamination),
                    new XAttribute("TenthRegisterNo", this._qualifyingExamDetailsData.TenthRegisterNo),
                    new XAttribute("TwelthRegisterNo", this._qualifyingExamDetailsData.TwelthRegisterNo),
                    new XAttribute("TenthYearandMonthofPass", this._qualifyingExamDetailsData.TenthYearofPass),
                    new XAttribute("TwelthYearandMonthofPass", this._qualifyingExamDetailsData.TwelthYearofPass),
                    new XAttribute("TenthBoardofEducation", this._qualifyingExamDetailsData.TenthBoardofEducation),
                    new XAttribute("TwelthBoardofEducation", this._qualifyingExamDetailsData.TwelthBoardofEducation),
                    new XAttribute("TenthMediumofInstructionId", this._qualifyingExamDetailsData.TenthMediumofInstruction.Id),
                    new XAttribute("TwelthMediumofInstructionId", this._qualifyingExamDetailsData.TwelthMediumofInstruction.Id),
                    new XAttribute("TenthMarksObtained", this._qualifyingExamDetailsData.TenthMarksObtained),
                    new XAttribute("TwelthMarksObtained", this._qualifyingExamDetailsData.TwelthMarksObtained),
                    new XAttribute("TenthPercentage", 0),
                    new XAttribute("TwelthPercentage", 0),
                    new XAttribute("TenthCollegeName",string.Empty), 
                    new XAttribute("TwelthCollegeName",string.Empty), 
                    new XAttribute("TenthCollegePlace",string.Empty), 
                    new XAttribute("TwelthCollegePlace",string.Empty)
                )
            );

            return stMDataXEle;
        }

        /// <summary>
        /// Builds the voucher header that the fee rows and ledger hang from. Only Date, BranchId,
        /// ExecutiveId and Remarks come from the form. The other ids are fixed at 0, ExchangeRate
        /// is 1, and DueDate, RefBillDate and LRDate take the current time.
        /// </summary>
        public XElement GetHeaderDataXElement(int menuItemId)
        {
            XElement headerXEle = new XElement("Header");

            // Executive must be set because Executive.Id is read. HeaderValidation checks Branch
            // but not Executive.
            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("TransId", this._transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", System.DateTime.Now),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", string.Empty),
                new XAttribute("RefBillDate",System.DateTime.Now),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", System.DateTime.Now),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker",string.Empty),
                new XAttribute("Waybill",string.Empty),
                new XAttribute("Vehicle",string.Empty),
                new XAttribute("Driver",string.Empty),
                new XAttribute("CurrencyId",0),
                new XAttribute("ExchangeRateTypeId",0),
                new XAttribute("ExchangeRate",1),
                new XAttribute("BinId",0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// The Course, CjCountry, University, JoiningYear, FeeStructure and AdmissionType objects
        /// must all be non-null, which HeaderValidation requires. MediumofInstructionId is fixed at
        /// 0.
        /// </summary>
        public XElement GetCourseDetails(int menuItemId)
        {
            XElement stMDataXEle = new XElement("Course",
                new XElement("CourseData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("MstId", this._mstData.Id),
                    new XAttribute("CourseId",_headerData.Courses.Id),
                    new XAttribute("CountryId",_headerData.CjCountry.Id),
                    new XAttribute("UniversityId",_headerData.University.Id),
                    new XAttribute("MediumofInstructionId",0),
                    new XAttribute("JoiningYearId",_headerData.JoiningYear.Id),
                    new XAttribute("FeeStructureId",_headerData.FeeStructure.Id),
                    new XAttribute("EnquiryNo",_headerData.EnquiryNo),
                    new XAttribute("AdmissionTypeId",_headerData.AdmissionType.Id)
                )
            );

            return stMDataXEle;
        }

        /// <summary>
        /// Writes every marks row, including rows with no marks entered, with a 1-based RNo in
        /// collection order. The five default subjects get RNo 1 to 5. MaxMarks is not written; the
        /// loader derives it again from the subject name.
        /// </summary>
        public XElement GetMarksDataXEle(int menuItemId)
        {
            XElement markstXEle = new XElement("Marks");
            int rNo = 0;
            foreach (ApplicationFormSubjectWiseMarksBodyData data in _bodyDatasource)
            {
                rNo++;

                XElement markstDataXEle = new XElement("MarksData",
                        new XAttribute("MenuItemId", menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("MstId", this._mstData.Id),
                        new XAttribute("RNo", rNo),
                        new XAttribute("Subjects",data.Subjects),
                        new XAttribute("IYear",data.IYear),
                        new XAttribute("IIYear",data.IIYear),
                        new XAttribute("Practical",data.Practical),
                        new XAttribute("Total",data.Total),
                        new XAttribute("Percentage",data.Percentage),
                        new XAttribute("Grade",data.Grade)
                        );
                markstXEle.Add(markstDataXEle);
            }
            return markstXEle;
        }

        /// <summary>
        /// Writes only rows with a positive paid amount, so RNo counts written rows, not grid
        /// positions. For example, paid amounts 0, 500, 0, 300 give RNo 1 for the second row and
        /// RNo 2 for the fourth.
        /// </summary>
        public XElement GetFeeComponentsDataXEle(int menuItemId)
        {
            XElement FeeCollectionXEle = new XElement("FeeComponents");
            int rNo = 0;
            foreach (UkraineStudentAdmissionBodyData Data in this._studentFeeComponentDataSource)
            {
                // Rows with Amt of zero or less are skipped entirely, and rNo does not advance for
                // them.
                if (Data.Amt > 0)
                {
                    rNo++;

                    // A missing Account or PaymentAccount is written as id 0. PaymentDate goes
                    // through Convert.ToDateTime: a null string yields DateTime.MinValue, while
                    // empty or unparsable text throws a FormatException.
                    XElement FeeCollectionDataXEle = new XElement("FeeComponentData",
                            new XAttribute("MenuItemId", menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("MstId", this._mstData.Id),
                            new XAttribute("RNo", rNo),
                            new XAttribute("JoiningYearId", this._headerData.JoiningYear.Id),
                            new XAttribute("AcademicYearId", Data.AcademicYear.Id),
                            new XAttribute("FeeStructureId", this._headerData.FeeStructure.Id),
                            new XAttribute("FeeComponentId", Data.FeeComponent.Id),
                            new XAttribute("AccountId", Data.Account != null ? Data.Account.BaseData.Id : 0),
                            new XAttribute("PaymentDate", Convert.ToDateTime(Data.PaymentDate)),
                            new XAttribute("FeeAmount", Data.FeeAmt),
                            new XAttribute("PaymentMode", Data.PaymentMode),
                            new XAttribute("PaymentAccountId", Data.PaymentAccount != null ? Data.PaymentAccount.BaseData.Id : 0),
                            new XAttribute("InstrumentType", Data.InstrumentType),
                            new XAttribute("InstrumentNo", Data.InstrumentNo),
                            new XAttribute("InstrumentDate", Data.InstrumentDateAsString),
                            new XAttribute("InstrumentDetails", Data.InstrumentDetails),
                            new XAttribute("PaidAmount", Data.Amt),
                            new XAttribute("LineInfo", Data.LineInfo),
                            new XAttribute("Currency", Data.Currency),
                            new XAttribute("ExchangeRate", Data.ExchangeRate),
                            new XAttribute("FeeAmountInRs", Data.FeeAmtInRs),
                            new XAttribute("EnquiryNo",_headerData.EnquiryNo)
                            );

                    FeeCollectionXEle.Add(FeeCollectionDataXEle);
                }
            }
            return FeeCollectionXEle;
        }

        /// <summary>
        /// Returns an empty FeeReceivables element when alreadyEnquiryNoExists is true. Otherwise
        /// every fee row is written whatever its paid amount, and RNo equals the row's position.
        /// </summary>
        public XElement GetFeeReceivablesDataXEle(bool alreadyEnquiryNoExists,int menuItemId)
        {
            XElement FeeReceivablesXEle = new XElement("FeeReceivables");
            int rNo = 0;
            if (!alreadyEnquiryNoExists)
            {
                foreach (UkraineStudentAdmissionBodyData Data in _studentFeeComponentDataSource)
                {
                    rNo++;

                    XElement FeeReceivablesDataXEle = new XElement("FeeReceivableData",
                            new XAttribute("MenuItemId", menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("MstId", this._mstData.Id),
                            new XAttribute("RNo", rNo),
                            new XAttribute("JoiningYearId", _headerData.JoiningYear.Id),
                            new XAttribute("AcademicYearId", Data.AcademicYear.Id),
                            new XAttribute("FeeComponentId", Data.FeeComponent.Id),
                            new XAttribute("FeeAmount", Data.FeeAmt),
                            new XAttribute("FeeStructureId", _headerData.FeeStructure.Id),
                            new XAttribute("FeeAmountInRs", Data.FeeAmtInRs),
                            new XAttribute("ExchangeRate", Data.ExchangeRate),
                            new XAttribute("Currency", Data.Currency)
                            );

                    FeeReceivablesXEle.Add(FeeReceivablesDataXEle);
                }
            }
            return FeeReceivablesXEle;
        }

        /// <summary>
        /// Writes one row per required document, with the image saved as a path relative to the
        /// application folder rather than as image data. DocumentTypeImage is always empty.
        /// DocumentType must be non-null.
        /// </summary>
        public XElement GetRequriedDocumentTypeDataXEle(int menuItemId)
        {
            XElement RequiredDocumentsXEle = new XElement("RequiredDocuments");
            int rNo = 0;
            foreach (StudentAdmissionRequiredDocumentsBodyData data in this._requiredDocumentsBodyDataSource)
            {
                rNo++;

                string imgPathStr = string.Empty;

                // Removes as many leading characters as the base directory has. For example, base
                // "D:\App\" and path "D:\App\Docs\a.jpg" give "Docs\a.jpg". A path shorter than
                // the base directory throws an ArgumentOutOfRangeException. The loader prepends
                // the base directory again.
                if (!string.IsNullOrEmpty(data.ImagePath))
                {
                    string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    imgPathStr = data.ImagePath.Remove(0, baseDirectory.Length);
                }

                XElement RequiredDocumentsDataXEle = new XElement("RequiredDocumentData",
                        new XAttribute("MenuItemId", menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("MstId", this._mstData.Id),
                        new XAttribute("RNo", rNo),
                        new XAttribute("DocumentTypeId", data.DocumentType.Id),
                        new XAttribute("DocumentTypePath", imgPathStr),
                        new XAttribute("DocumentTypeImage", string.Empty),
                        new XAttribute("Checked", data.Select),
                        new XAttribute("SubmittedDate",this._headerData.DateAsString)
                        );

                RequiredDocumentsXEle.Add(RequiredDocumentsDataXEle);
            }
            return RequiredDocumentsXEle;
        }

        /// <summary>
        /// Like GetFeeComponentsDataXEle but without the Amt filter, so RNo equals row position. It
        /// also adds ReceivedAmount and Balance.
        /// </summary>
        public XElement GetBodyDataXEle(int menuItemId)
        {
            XElement FCBodyXEle = new XElement("FCBody");
            int rNo = 0;
            foreach (UkraineStudentAdmissionBodyData data in this._studentFeeComponentDataSource)
            {
                rNo++;

                XElement FCBodyDataXEle = new XElement("FCBodyData",
                        new XAttribute("MenuItemId", menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("MstId", this._mstData.Id),
                        new XAttribute("RNo", rNo),
                        new XAttribute("JoiningYearId", this._headerData.JoiningYear.Id),
                        new XAttribute("AcademicYearId", data.AcademicYear.Id),
                        new XAttribute("FeeComponentId", data.FeeComponent.Id),
                        new XAttribute("AccountId", data.Account != null ? data.Account.BaseData.Id : 0),
                        new XAttribute("PaymentDate", Convert.ToDateTime(data.PaymentDate)),
                        new XAttribute("FeeAmount", data.FeeAmt),
                        new XAttribute("PaymentMode", data.PaymentMode),
                        new XAttribute("PaymentAccountId", data.PaymentAccount != null ? data.PaymentAccount.BaseData.Id : 0),
                        new XAttribute("InstrumentType", data.InstrumentType),
                        new XAttribute("InstrumentNo", data.InstrumentNo),
                        new XAttribute("InstrumentDate", data.InstrumentDateAsString),
                        new XAttribute("InstrumentDetails", data.InstrumentDetails),
                        new XAttribute("PaidAmount", data.Amt),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("Currency", data.Currency),
                        new XAttribute("ExchangeRate", data.ExchangeRate),
                        new XAttribute("FeeAmountInRs", data.FeeAmtInRs),
                        new XAttribute("EnquiryNo",_headerData.EnquiryNo),
                        new XAttribute("ReceivedAmount",data.ReceivedAmount),
                        new XAttribute("Balance", data.Balance)
                        );

                FCBodyXEle.Add(FCBodyDataXEle);
            }
            return FCBodyXEle;
        }

        /// <summary>
        /// Builds ledger lines only for rows whose fee account id is positive. rNo advances once
        /// per such row, so a row's fee line and payment line share the same RNo.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise(bool alreadyEnquiryNoExists, int menuItemId)
        {
            XElement ledgerXEle = new XElement("Ledger");
            int rNo = 0;
            foreach (UkraineStudentAdmissionBodyData data in this._studentFeeComponentDataSource)
            {
                if (data.Account != null && data.Account.BaseData.Id > 0)
                {
                    rNo++;
                    // The fee line is written only for a new enquiry. It posts FeeAmtInRs against
                    // the row's fee account, passed in both amount positions used for it.
                    if (!alreadyEnquiryNoExists)
                    {
                        string dateStr = string.Empty;
                        DateTime paymentDtTm = Convert.ToDateTime(data.PaymentDate);
                        // The comparison uses full DateTime values, time included. A payment dated
                        // after or on the header date keeps its own date; an earlier payment is
                        // posted on the header date.
                        if (paymentDtTm >= _headerData.Date)
                        {
                            dateStr = paymentDtTm.ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            dateStr = _headerData.DateAsString;
                        }

                        // A new helper is created per call. It appends lines into ledgerXEle,
                        // which this method returns.
                        VoucherDataHelper vdh = new VoucherDataHelper();
                        vdh.AddLedgerDataXElement(ledgerXEle, menuItemId, _transId, rNo, dateStr, _headerData.Branch.BaseData.Id, _mstData.Id, data.Account.BaseData.Id, data.FeeAmtInRs, 0, data.LineInfo, 0, data.FeeAmtInRs, 0);
                    }

                    // Cheque and DD rows post no payment line here. Cash and Online rows post Amt
                    // against PaymentAccount, which must be non-null.
                    // FinancialPostingAccountValidation checks that before saving. A null
                    // PaymentMode throws on Equals.
                    if (data.Amt > 0)
                    {
                        if (data.PaymentMode.Equals("Cash") || data.PaymentMode.Equals("Online"))
                        {
                            VoucherDataHelper vdh = new VoucherDataHelper();
                            vdh.AddLedgerDataXElement(ledgerXEle, menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _mstData.Id, data.PaymentAccount.BaseData.Id, 0, data.Amt, data.LineInfo, 0, 0, data.Amt);
                        }
                    }
                }
            }

            return ledgerXEle;
        }
        #endregion

        #endregion

        #region Clearing

        /// <summary>
        /// Sets AdmissionType and JoiningYear to null and text fields to string.Empty. Branch,
        /// Executive, course selections, Gender, DOB, passport dates, _transId, _mstData and every
        /// collection are left as they are. After this, HeaderValidation fails until AdmissionType
        /// and JoiningYear are chosen again.
        /// </summary>
        public void HeaderClearing()
        {
            _headerData.AdmissionType = null;
            _headerData.JoiningYear = null;

            ClearStudentInfo();
            PassportInfo();

            _headerData.PlaceofBirth = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.Nationality = string.Empty;
            _studentAddressData.State = string.Empty;
            _studentAddressData.Telephone = string.Empty;

            _qualifyingExamDetailsData.TenthBoardofEducation = string.Empty;
            _qualifyingExamDetailsData.TenthMarksObtained = string.Empty;
            _qualifyingExamDetailsData.TenthNameoftheExamination = string.Empty;
            _qualifyingExamDetailsData.TenthRegisterNo = string.Empty;
            _qualifyingExamDetailsData.TenthYearofPass = string.Empty;
            _qualifyingExamDetailsData.TwelthBoardofEducation = string.Empty;
            _qualifyingExamDetailsData.TwelthMarksObtained = string.Empty;
            _qualifyingExamDetailsData.TwelthNameoftheExamination = string.Empty;
            _qualifyingExamDetailsData.TwelthRegisterNo = string.Empty;
            _qualifyingExamDetailsData.TwelthYearofPass = string.Empty;
        }

        /// <summary>
        /// Clears the name, parent, occupation and contact text only. Country, State and Telephone
        /// are handled by HeaderClearing or left unchanged.
        /// </summary>
        public void ClearStudentInfo()
        {
            _studentAddressData.City = string.Empty;
            _studentAddressData.DoorNo = string.Empty;
            _studentAddressData.Email = string.Empty;
            _studentAddressData.Mobile = string.Empty;
            _headerData.Name = string.Empty;
            _headerData.NameoftheParent = string.Empty;
            _headerData.Occupation = string.Empty;
            _studentAddressData.Street = string.Empty;
            _studentAddressData.ZipCode = string.Empty;
        }

        /// <summary>
        /// Clears passport text fields only; the three passport dates keep their values.
        /// </summary>
        public void PassportInfo()
        {
            _headerData.PassportFileNo = string.Empty;
            _headerData.PassportNumber = string.Empty;
            _headerData.Place = string.Empty;
        }


        /// <summary>
        /// Removes every marks row, including the default subjects. The marks loader only appends,
        /// so clearing first keeps the five defaults from staying ahead of loaded rows.
        /// </summary>
        public void BodyClearing()
        {
            _bodyDatasource.Clear();
        }

        /// <summary>
        /// Empties the rows and then seeds the five default subjects again, so the grid returns to
        /// the state the constructor left.
        /// </summary>
        public void ClearingStudentMarksData()
        {
            _bodyDatasource.Clear();

            AddSubjectsBody();
        }

        #endregion

        #region Get Methods

        /// <summary>
        /// Resolves each CountryId against LoginUserSession._LoginMstDataList, not against
        /// CountriesList, and keeps duplicates in element order.
        /// </summary>
        public List<CommonMstData> GetCountryFilterDataList(XElement dataXEle)
        {
            List<CommonMstData> cDataList = new List<CommonMstData>();
            CommonMstData cData;

            foreach (XElement xele in dataXEle.Elements())
            {
                // ToList()[0] throws an ArgumentOutOfRangeException when no entry has the id, and
                // Attribute(...).Value throws a NullReferenceException when CountryId is missing.
                cData = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(xele.Attribute("CountryId").Value))).ToList()[0];
                cDataList.Add(cData);
            }
            return cDataList;
        }

        /// <summary>
        /// Same as GetCountryFilterDataList but keyed on CourseId, with the same exception when an
        /// id is not in the session list.
        /// </summary>
        public List<CommonMstData> GetCourseFilterDataList(XElement dataXEle)
        {
            List<CommonMstData> cDataList = new List<CommonMstData>();
            CommonMstData cData;

            foreach (XElement xele in dataXEle.Elements())
            {
                cData = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(xele.Attribute("CourseId").Value))).ToList()[0];
                cDataList.Add(cData);
            }
            return cDataList;
        }

        #region Datagrid Calculation

        /// <summary>
        /// Recomputes the totals in place. Sum over an empty collection gives 0. For example, paid
        /// amounts 500 and 300 set Amt to 800. It must be called again after grid edits, because
        /// nothing shown here triggers it.
        /// </summary>
        public void UpdateSummaryData()
        {
            _studentFeeComponentSummaryData.FeeAmt = this._studentFeeComponentDataSource.Sum(x => x.FeeAmt);
            _studentFeeComponentSummaryData.FeeAmtInRs = this._studentFeeComponentDataSource.Sum(x => x.FeeAmtInRs);
            _studentFeeComponentSummaryData.Amt = this._studentFeeComponentDataSource.Sum(x => x.Amt);
        }

        #endregion

        #region Validation
        
        /// <summary>
        /// Returns true only if every required selection is present and has a positive id.
        /// Executive, Gender and DOB are not checked.
        /// </summary>
        public bool HeaderValidation()
        {
            // The null and empty checks come first so that the Id reads in the inner condition
            // cannot throw. The && operator stops at the first failing test.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) &&
                _headerData.Branch != null &&
                !string.IsNullOrEmpty(_headerData.Name) &&
                _headerData.JoiningYear != null &&
                _headerData.University != null &&
                _headerData.CjCountry != null &&
                _headerData.Courses != null &&
                _headerData.FeeStructure != null &&
                _headerData.AdmissionType != null && _headerData.Group != null && !string.IsNullOrEmpty(_headerData.EnquiryNo))
            {
                // An object that is present but has Id 0 passes the outer test and fails here. For
                // example, a placeholder JoiningYear with Id 0 gives false.
                if (_headerData.Branch.BaseData.Id > 0 &&
                    _headerData.JoiningYear.Id > 0 &&
                    _headerData.University.Id > 0 &&
                    _headerData.CjCountry.Id > 0 &&
                    _headerData.Courses.Id > 0 &&
                    _headerData.FeeStructure.Id > 0 &&
                    _headerData.AdmissionType.Id > 0 && _headerData.Group.Id > 0)
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Returns false for an empty grid, and false as soon as any row pays more than FeeAmtInRs
        /// or more than its Balance. It returns true only when there is at least one row and every
        /// row passes.
        /// </summary>
        public bool BodyAmountValidation()
        {
            bool status = false;
            if (_studentFeeComponentDataSource.Count > 0)
            {
                foreach (UkraineStudentAdmissionBodyData data in _studentFeeComponentDataSource)
                {
                    if (data.Amt <= data.FeeAmtInRs)
                    {
                        // For example, FeeAmtInRs 1000 and Balance 400 with Amt 500 fail here,
                        // while Amt 400 passes.
                        if (data.Amt > data.Balance)
                        {
                            return false;
                        }

                        status = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Returns false for an empty grid. Rows with no fee account, or with nothing paid, count
        /// as passing. Cash or Online rows need a payment account with a positive id. Cheque and DD
        /// pass without one, and any other mode text returns false. A null PaymentMode throws.
        /// </summary>
        public bool FinancialPostingAccountValidation()
        {
            bool status = false;
            if (_studentFeeComponentDataSource.Count > 0)
            {
                foreach (UkraineStudentAdmissionBodyData data in _studentFeeComponentDataSource)
                {
                    if (data.Account != null && data.Account.BaseData.Id > 0)
                    {
                        if (data.Amt > 0)
                        {
                            if (data.PaymentMode.Equals("Cash") || data.PaymentMode.Equals("Online"))
                            {
                                if (data.Amt <= data.FeeAmtInRs)
                                {
                                    if (data.Account != null && data.Account.BaseData.Id > 0)
                                    {
                                        if (data.PaymentAccount != null && data.PaymentAccount.BaseData.Id > 0)
                                        {
                                            status = true;
                                        }
                                        else return false;
                                    }
                                }
                            }
                            else
                            {
                                if (data.PaymentMode.Equals("Cheque") || data.PaymentMode.Equals("DD"))
                                {
                                    status = true;
                                }
                                else return false;
                            }
                        }
                        else status = true;
                    }
                    else status = true;
                }
            }
            return status;
        }

        /// <summary>
        /// Returns false for an empty grid. When fmData.BaseMenuItemId is positive, the paid
        /// amounts must also sum above zero. For example, two rows paying 0 each give false, while
        /// one row paying 100 gives true.
        /// </summary>
        public bool BodyValidation(LandevelMenuItemData fmData)
        {
            if (_studentFeeComponentDataSource.Count > 0)
            {
                if (fmData.BaseMenuItemId > 0)
                {
                    decimal sumAmount = this._studentFeeComponentDataSource.Sum(x => x.Amt);
                    if (sumAmount > 0)
                    {
                        return true;
                    }
                    else return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only counts rows; it does not look at whether any document is ticked.
        /// </summary>
        public bool RequiredDocumentsValidation()
        {
            if (_requiredDocumentsBodyDataSource.Count > 0)
            {
                return true;
            }
            return false;
        }


        #endregion

        #region Collections

        /// <summary>
        /// Fills the form from a flat enquiry record whose children carry the attributes directly.
        /// Each child overwrites the fields, so the last child wins. _transId and _mstData are not
        /// touched. Every attribute except PassportHolder must be present or Value throws.
        /// </summary>
        public void EnquiryInfoFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                {
                    // ToList never returns null, so the Count test is the one that decides. An id
                    // not found in BranchList leaves Branch unchanged.
                    List<PartyMstData> pmDataList = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value))).ToList();
                    if (pmDataList != null)
                    {
                        if (pmDataList.Count > 0)
                        {
                            _headerData.Branch = pmDataList[0];
                        }
                    }

                    // Ids of zero or less skip the lookup and keep the current Executive. The same
                    // rule applies to JoiningYearId and GenderId below.
                    long executiveId = Convert.ToInt64(headerDataXEle.Attribute("ExecutiveId").Value);
                    if (executiveId > 0)
                    {
                        List<CommonMstData> cmDataList = ExecutiveList.Where(x => x.Id.Equals(executiveId)).ToList();
                        if (cmDataList != null)
                        {
                            if (cmDataList.Count > 0)
                            {
                                _headerData.Executive = cmDataList[0];
                            }
                        }
                    }

                    long joiningYearId = Convert.ToInt64(headerDataXEle.Attribute("JoiningYearId").Value);
                    if (joiningYearId > 0)
                    {
                        List<CommonMstData> cmDataList = JoiningYearsList.Where(x => x.Id.Equals(joiningYearId)).ToList();
                        if (cmDataList != null)
                        {
                            if (cmDataList.Count > 0)
                            {
                                _headerData.JoiningYear = cmDataList[0];
                            }
                        }
                    }

                    long genderId = Convert.ToInt64(headerDataXEle.Attribute("GenderId").Value);
                    if (genderId > 0)
                    {
                        List<CommonMstData> cmDataList = GenderList.Where(x => x.Id.Equals(genderId)).ToList();
                        if (cmDataList != null)
                        {
                            if (cmDataList.Count > 0)
                            {
                                _headerData.Gender = cmDataList[0];
                            }
                        }
                    }
                }

                // The name, parent, occupation and address fields are read under the same
                // attribute names the builders write, such as Father and Address1.
                _headerData.Name = headerDataXEle.Attribute("Name").Value;
                _headerData.DOB = Convert.ToDateTime(headerDataXEle.Attribute("DOB").Value);

                _headerData.NameoftheParent = headerDataXEle.Attribute("Father").Value;
                _headerData.Occupation = headerDataXEle.Attribute("Occupation").Value;
                _studentAddressData.DoorNo = headerDataXEle.Attribute("Address1").Value;
                _studentAddressData.Street = headerDataXEle.Attribute("Address2").Value;
                _studentAddressData.City = headerDataXEle.Attribute("City").Value;
                _studentAddressData.ZipCode = headerDataXEle.Attribute("PIN").Value;
                _studentAddressData.Email = headerDataXEle.Attribute("Email").Value;
                _studentAddressData.Mobile = headerDataXEle.Attribute("MobileNo").Value;
                _headerData.Nationality = headerDataXEle.Attribute("Nationality").Value;

                // PassportHolder is optional. When present, it is copied into PassportNumber.
                if(headerDataXEle.Attribute("PassportHolder") != null)
                _headerData.PassportNumber = headerDataXEle.Attribute("PassportHolder").Value;
            }
        }

        #region GetSubElements Methods

        /// <summary>
        /// Walks the root, then each group, then each section, and dispatches sections by name.
        /// alreadyEnquiryNoExists is fixed at false. dataXEleList reaches only the FeeCollection
        /// filler, where it supplies amounts already received.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode, List<XElement> dataXEleList)
        {
            foreach (XElement headerXEle in editedDataXEle.Elements())
            {
                foreach (XElement headerDataXEle in headerXEle.Elements())
                {
                    GetSubElements(headerDataXEle, editMode,false, dataXEleList);
                }
            }
        }

        /// <summary>
        /// Same walk as the edit loader, but passes the flag through and an empty list. The fee
        /// rows therefore skip the received-amount lookup, and Balance becomes FeeAmtInRs minus the
        /// default ReceivedAmount.
        /// </summary>
        public void FillingProcessIfAlreadyEnquiryNoExista(XElement dataXEle, bool editMode, bool alreadyEnquiryNoExists)
        {
            foreach (XElement headerXEle in dataXEle.Elements())
            {
                foreach (XElement headerDataXEle in headerXEle.Elements())
                {
                    GetSubElements(headerDataXEle, editMode,alreadyEnquiryNoExists, new List<XElement>());
                }
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Unknown section names and Status fall through with
        /// no effect. editMode is passed only to Header, StudentInfo and Mst.
        /// </summary>
        private void GetSubElements(XElement XEle, bool editMode,bool alreadyEnquiryNoExists, List<XElement> dataXEleList)
        {
            if (XEle.Name.ToString() == "Header")
            {
                HeaderFillingValues(XEle, editMode,alreadyEnquiryNoExists);
            }
            else if (XEle.Name.ToString() == "StudentInfo")
            {
                StudentInfoHeaderFillingValues(XEle,editMode);
            }
            else if(XEle.Name.ToString() == "StudentAddress")
            {
                StudentAddressHeaderFillingValues(XEle);
            }
            else if(XEle.Name.ToString() == "PassportInfo")
            {
                StudentPassportInfoHeaderFillingValues(XEle);
            }
            else if(XEle.Name.ToString() == "CourseDetails")
            {
                StudentCourseDetailsHeaderFillingValues(XEle);
            }
            else if(XEle.Name.ToString() == "QualifyingExamDetails")
            {
                StudentQualifyingExamHeaderFillingValues(XEle);
            }
            else if (XEle.Name.ToString() == "Mst")
            {
                StudentGroupFillingValues(XEle,editMode);
            }
            else if (XEle.Name.ToString() == "FeeCollection")
            {
                BodyFillingValues(XEle, dataXEleList);
            }
            else if (XEle.Name.ToString() == "StudentMarks")
            {
                StudentMarksBodyFillingValues(XEle);
            }
            else if (XEle.Name.ToString() == "RequiredDocuments")
            {
                RequiredDocumentsBodyFillingValues(XEle);
            }
            else if (XEle.Name.ToString() == "Status")
            {
            }
        }

        private void StatusFillingProcess(XElement statusXEle)
        {
            foreach (XElement statusDataXEle in statusXEle.Elements())
            {
                _headerData.Status = statusDataXEle.Attribute("Status").Value;
            }
        }

        private void HeaderFillingValues(XElement headerXEle, bool editMode,bool alreadyEnquiryNoExists)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // A saved TransId and Date are kept only when editing without an existing enquiry.
                // Every other case resets _transId to 0 and the date to now.
                if (editMode)
                {
                    if (!alreadyEnquiryNoExists)
                    {
                        _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                        _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                    }
                    else
                    {
                        _transId = 0;
                        _headerData.Date = DateTime.Now;
                    }
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                // BranchId has no positive check, but an id not in BranchList leaves Branch
                // unchanged.
                List<PartyMstData> pmDataList = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value))).ToList();
                if (pmDataList != null)
                {
                    if (pmDataList.Count > 0)
                    {
                        _headerData.Branch = pmDataList[0];
                    }
                }

                long ExecutiveId = Convert.ToInt64(headerDataXEle.Attribute("ExecutiveId").Value);
                if (ExecutiveId > 0)
                {
                    List<CommonMstData> cmDataList = ExecutiveList.Where(x => x.Id.Equals(ExecutiveId)).ToList();
                    if (cmDataList != null)
                    {
                        if (cmDataList.Count > 0)
                        {
                            _headerData.Executive = cmDataList[0];
                        }
                    }
                }

                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Only in edit mode is MstId copied into _mstData.Id. A non-edit load keeps the current
        /// master id, so the saved student record is not reused.
        /// </summary>
        private void StudentInfoHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _mstData.Id = Convert.ToInt64(headerDataXEle.Attribute("MstId").Value);
                }

                GetStudentInfoDataXEle(headerDataXEle);
            }
        }

        /// <summary>
        /// Copies gender, DOB, name, birthplace, nationality, parent and occupation from one data
        /// element. Gender stays unchanged when its id is zero or not found. An unparsable DOB
        /// throws a FormatException.
        /// </summary>
        public void GetStudentInfoDataXEle(XElement headerDataXEle)
        {
            long genderId = Convert.ToInt64(headerDataXEle.Attribute("GenderId").Value);
            if (genderId > 0)
            {
                List<CommonMstData> cmDataList = GenderList.Where(x => x.Id.Equals(genderId)).ToList();
                if (cmDataList != null)
                {
                    if (cmDataList.Count > 0)
                    {
                        _headerData.Gender = cmDataList[0];
                    }
                }
            }

            _headerData.DOB = Convert.ToDateTime(headerDataXEle.Attribute("DOB").Value);
            _headerData.Name = headerDataXEle.Attribute("StudentName").Value;
            _headerData.PlaceofBirth = headerDataXEle.Attribute("PlaceofBirth").Value;
            _headerData.Nationality = headerDataXEle.Attribute("Nationality").Value;
            _headerData.NameoftheParent = headerDataXEle.Attribute("Father").Value;
            _headerData.Occupation = headerDataXEle.Attribute("Occupation").Value;
        }

        /// <summary>
        /// Each child overwrites Group, so the last one wins. editMode is not used. The lookup
        /// searches GetGroupList as currently assigned.
        /// </summary>
        private void StudentGroupFillingValues(XElement headerXEle,bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                long studentGroupId = Convert.ToInt64(headerDataXEle.Attribute("ParentId").Value);
                _headerData.Group = new ListHelper().GetMstTypeDataByGivenList(studentGroupId, this.GetGroupList);
            }
        }

        /// <summary>
        /// Reverses GetStudentAddressDataXEle attribute by attribute. Country is replaced only when
        /// the id is positive and found in CountriesList.
        /// </summary>
        private void StudentAddressHeaderFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {

                _studentAddressData.DoorNo = headerDataXEle.Attribute("Address1").Value;
                _studentAddressData.Street = headerDataXEle.Attribute("Address2").Value;
                _studentAddressData.City = headerDataXEle.Attribute("City").Value;
                _studentAddressData.ZipCode = headerDataXEle.Attribute("PIN").Value;
                _studentAddressData.Telephone = headerDataXEle.Attribute("OfficeNo").Value;
                _studentAddressData.Mobile = headerDataXEle.Attribute("MobileNo").Value;
                _studentAddressData.Email = headerDataXEle.Attribute("Email").Value;
                _studentAddressData.State = headerDataXEle.Attribute("State").Value;

                long countryId = Convert.ToInt64(headerDataXEle.Attribute("Country").Value);
                if (countryId > 0)
                {
                    List<CommonMstData> cmDataList = CountriesList.Where(x => x.Id.Equals(countryId)).ToList();
                    if (cmDataList != null)
                    {
                        if (cmDataList.Count > 0)
                        {
                            _studentAddressData.Country = cmDataList[0];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses GetQualifyingExamDetails. Each medium of instruction is replaced only when its
        /// id is positive and found in MOIList. The text fields are copied as they are.
        /// </summary>
        private void StudentQualifyingExamHeaderFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {

                _qualifyingExamDetailsData.TenthBoardofEducation = headerDataXEle.Attribute("TenthBoardofEducation").Value;
                _qualifyingExamDetailsData.TenthMarksObtained = headerDataXEle.Attribute("TenthMarksObtained").Value;

                long TenthMOIId = Convert.ToInt64(headerDataXEle.Attribute("TenthMediumofInstructionId").Value);
                if (TenthMOIId > 0)
                {
                    List<CommonMstData> cmDataList = MOIList.Where(x => x.Id.Equals(TenthMOIId)).ToList();
                    if (cmDataList != null)
                    {
                        if (cmDataList.Count > 0)
                        {
                            _qualifyingExamDetailsData.TenthMediumofInstruction = cmDataList[0];
                        }
                    }
                }

                long TwelthMOIId = Convert.ToInt64(headerDataXEle.Attribute("TwelthMediumofInstructionId").Value);
                if (TwelthMOIId > 0)
                {
                    List<CommonMstData> cmDataList = MOIList.Where(x => x.Id.Equals(TwelthMOIId)).ToList();
                    if (cmDataList != null)
                    {
                        if (cmDataList.Count > 0)
                        {
                            _qualifyingExamDetailsData.TwelthMediumofInstruction = cmDataList[0];
                        }
                    }
                }
                _qualifyingExamDetailsData.TenthNameoftheExamination = headerDataXEle.Attribute("TenthNameoftheExamination").Value;
                _qualifyingExamDetailsData.TenthRegisterNo = headerDataXEle.Attribute("TenthRegisterNo").Value;
                _qualifyingExamDetailsData.TenthYearofPass = headerDataXEle.Attribute("TenthYearandMonthofPass").Value;
                _qualifyingExamDetailsData.TwelthBoardofEducation = headerDataXEle.Attribute("TwelthBoardofEducation").Value;
                _qualifyingExamDetailsData.TwelthMarksObtained = headerDataXEle.Attribute("TwelthMarksObtained").Value;
                _qualifyingExamDetailsData.TwelthNameoftheExamination = headerDataXEle.Attribute("TwelthNameoftheExamination").Value;
                _qualifyingExamDetailsData.TwelthRegisterNo = headerDataXEle.Attribute("TwelthRegisterNo").Value;
                _qualifyingExamDetailsData.TwelthYearofPass = headerDataXEle.Attribute("TwelthYearandMonthofPass").Value;
            }
        }

        /// <summary>
        /// Each date is parsed with Convert.ToDateTime, so invalid text throws a FormatException.
        /// The JoiningYear attribute written by GetPassportDataXEle is not read here.
        /// </summary>
        private void StudentPassportInfoHeaderFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                _headerData.PassportFileNo = headerDataXEle.Attribute("PassportFileNo").Value;
                _headerData.PassportNumber = headerDataXEle.Attribute("PassportNo").Value;
                _headerData.Place = headerDataXEle.Attribute("Place").Value;

                _headerData.DateofSubmission = Convert.ToDateTime(headerDataXEle.Attribute("DateofSubmission").Value);
                _headerData.DateofIssue = Convert.ToDateTime(headerDataXEle.Attribute("DateofIssue").Value);
                _headerData.DateofExpiry = Convert.ToDateTime(headerDataXEle.Attribute("DateofExpiry").Value);
            }
        }

        /// <summary>
        /// Resolves each saved id string through lh against its own list. EnquiryNo is optional;
        /// when present it is both recorded in enquiryNosList and set on the header.
        /// </summary>
        private void StudentCourseDetailsHeaderFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                _headerData.AdmissionType = _headerData.Courses = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("AdmissionTypeId").Value, AdmissionTypeList);
                _headerData.Courses = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("CourseId").Value, CoursesList);
                _headerData.CjCountry = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("CountryId").Value, CountriesList);
                _headerData.University = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("UniversityId").Value, UniversitiesList);
                _headerData.JoiningYear = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("JoiningYearId").Value, JoiningYearsList);
                _headerData.FeeStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("FeeStructureId").Value, FeeStructuresList);

                if (headerDataXEle.Attribute("EnquiryNo") != null)
                {
                    enquiryNosList.Add(headerDataXEle.Attribute("EnquiryNo").Value);
                    _headerData.EnquiryNo = headerDataXEle.Attribute("EnquiryNo").Value;
                }
            }
        }

        /// <summary>
        /// Reads a flat summary row and resolves branch, executive, course, country, university and
        /// fee structure through lh. Status is required; a missing attribute throws on Value.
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

        private void BodyFillingValues(XElement accountsXEle, List<XElement> dataXEleList)
        {
            GetBodyValues(accountsXEle,dataXEleList);
        }

        /// <summary>
        /// Builds one fee row per FeeCollectionData child and ignores other children. Rows are
        /// appended, so existing grid rows stay. Ids that are zero or not found leave AcademicYear,
        /// FeeComponent, Account or PaymentAccount at their defaults.
        /// </summary>
        public void GetBodyValues(XElement accountsXEle,List<XElement> dataXEleList)
        {
            foreach (XElement feeComponentDataXEle in accountsXEle.Elements())
            {
                if (feeComponentDataXEle.Name.ToString() == "FeeCollectionData")
                {
                    UkraineStudentAdmissionBodyData data = new UkraineStudentAdmissionBodyData();

                    long AcademicYearId = Convert.ToInt64(feeComponentDataXEle.Attribute("AcademicYearId").Value);
                    if (AcademicYearId > 0)
                    {
                        List<CommonMstData> cmDataList = AcademicYearsList.Where(x => x.Id.Equals(AcademicYearId)).ToList();
                        if (cmDataList != null)
                        {
                            if (cmDataList.Count > 0)
                            {
                                data.AcademicYear = cmDataList[0];
                            }
                        }
                    }
                    
                    long feeComponentId = Convert.ToInt64(feeComponentDataXEle.Attribute("FeeComponentId").Value);
                    if (feeComponentId > 0)
                    {
                        List<CommonMstData> cmDataList = FeecomponentsList.Where(x => x.Id.Equals(feeComponentId)).ToList();
                        if (cmDataList != null)
                        {
                            if (cmDataList.Count > 0)
                            {
                                data.FeeComponent = cmDataList[0];
                            }
                        }
                    }
                    
                    data.Currency = feeComponentDataXEle.Attribute("Currency").Value;
                    data.ExchangeRate = Convert.ToDecimal(feeComponentDataXEle.Attribute("ExchangeRate").Value);
                    
                    DateTime paydt = Convert.ToDateTime(feeComponentDataXEle.Attribute("PaymentDate").Value);
                    // Stored as a short-date string in the current culture. The builders parse it
                    // back with Convert.ToDateTime under the same culture.
                    data.PaymentDate = paydt.ToShortDateString();

                    List<PartyMstData> pmDataList = AccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(feeComponentDataXEle.Attribute("AccountId").Value))).ToList();
                    if (pmDataList != null)
                    {
                        if (pmDataList.Count > 0)
                        {
                            data.Account = pmDataList[0];
                        }
                    }

                    data.FeeAmt = Convert.ToDecimal(feeComponentDataXEle.Attribute("FeeAmount").Value);
                    data.FeeAmtInRs = Convert.ToDecimal(feeComponentDataXEle.Attribute("FeeAmountInRs").Value);
                    // PaidAmount goes through Convert.ToInt32, so text with a fractional part,
                    // such as "500.00", throws a FormatException.
                    data.Amt = Convert.ToInt32(feeComponentDataXEle.Attribute("PaidAmount").Value);


                    // Matches earlier saved lines on the same fee component and the current
                    // _mstData.Id. FeeComponent must therefore have resolved, because its Id is
                    // read in the filter. When several lines match, the loop keeps only the last
                    // one.
                    if (dataXEleList.Count > 0)
                    {
                        List<XElement> xEleList = dataXEleList.Where(x => Convert.ToInt64(x.Attribute("FeeComponentId").Value).Equals(data.FeeComponent.Id) && Convert.ToInt64(x.Attribute("MstId").Value).Equals(this._mstData.Id)).ToList();
                        if (xEleList != null)
                        {
                            if (xEleList.Count > 0)
                            {
                                foreach (XElement xEle in xEleList)
                                {
                                    int receivedAmount = Convert.ToInt32(xEle.Attribute("PaidAmount").Value);
                                    // For example, a matching line with PaidAmount 700 and a row
                                    // Amt of 500 give ReceivedAmount 200. The difference is taken
                                    // as an absolute value, so 500 against 700 also gives 200.
                                    data.ReceivedAmount = Math.Abs(receivedAmount - data.Amt);
                                }
                            }
                        }

                    }

                    // Convert.ToInt32 on a decimal rounds to the nearest whole number, with halves
                    // going to the even neighbour. For example, FeeAmtInRs 1000.6 becomes 1001,
                    // and with ReceivedAmount 200 the Balance is 801.
                    data.Balance = Convert.ToInt32(data.FeeAmtInRs) - data.ReceivedAmount;

                    data.PaymentMode = feeComponentDataXEle.Attribute("PaymentMode").Value;

                    // Payment accounts are resolved against the cash list followed by the bank
                    // list, so a cash match wins over a bank entry with the same id.
                    List<PartyMstData> pmDataList1 = new List<PartyMstData>();
                    pmDataList1.AddRange(this.paymentCashAccountList);
                    pmDataList1.AddRange(this.paymentBankAccountList);
                    List<PartyMstData> savedPaymentIfList = pmDataList1.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(feeComponentDataXEle.Attribute("PaymentAccountId").Value))).ToList();
                    if (savedPaymentIfList != null)
                    {
                        if (savedPaymentIfList.Count > 0)
                        {
                            data.PaymentAccount = savedPaymentIfList[0];
                        }
                    }

                    data.InstrumentType = feeComponentDataXEle.Attribute("InstrumentType").Value;
                    data.InstrumentNo = feeComponentDataXEle.Attribute("InstrumentNo").Value;
                    // InstrumentDate is parsed as a date here, while the builders write
                    // InstrumentDateAsString.
                    data.InstrumentDate = Convert.ToDateTime(feeComponentDataXEle.Attribute("InstrumentDate").Value);
                    data.InstrumentDetails = feeComponentDataXEle.Attribute("InstrumentDetails").Value;

                    data.LineInfo = feeComponentDataXEle.Attribute("LineInfo").Value;

                    _studentFeeComponentDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Clears existing documents before loading, so a reload replaces the list. The marks and
        /// fee loaders, by contrast, append.
        /// </summary>
        private void RequiredDocumentsBodyFillingValues(XElement accountsXEle)
        {
            _requiredDocumentsBodyDataSource.Clear();
            GetRequiredDocumentsBodyValues(accountsXEle);
        }

        private void StudentMarksBodyFillingValues(XElement accountsXEle)
        {
            GetStudentMarksBodyValues(accountsXEle);
        }

        /// <summary>
        /// Reads only children named RequiredDocumentsData. DocumentType stays unset when its id is
        /// zero or not found.
        /// </summary>
        public void GetRequiredDocumentsBodyValues(XElement accountsXEle)
        {
            foreach (XElement requiredDocumentsDataXEle in accountsXEle.Elements())
            {
                if (requiredDocumentsDataXEle.Name.ToString() == "RequiredDocumentsData")
                {
                    StudentAdmissionRequiredDocumentsBodyData data = new StudentAdmissionRequiredDocumentsBodyData();

                    long DocumentTypeId = Convert.ToInt64(requiredDocumentsDataXEle.Attribute("DocumentTypeId").Value);
                    if (DocumentTypeId > 0)
                    {
                        List<CommonMstData> cmDataList = DocumentTypesList.Where(x => x.Id.Equals(DocumentTypeId)).ToList();
                        if (cmDataList != null)
                        {
                            if (cmDataList.Count > 0)
                            {
                                data.DocumentType = cmDataList[0];
                            }
                        }
                    }
                    // Only the value 1 sets Select. Any other number leaves Select at its default,
                    // and non-numeric text throws a FormatException.
                    int select = Convert.ToInt32(requiredDocumentsDataXEle.Attribute("Checked").Value);

                    if (select == 1)
                    {
                        data.Select = 1;
                    }

                    // The stored path is relative. The base directory is created if missing and is
                    // then prepended. For example, "Docs\a.jpg" becomes "D:\App\Docs\a.jpg".
                    if (requiredDocumentsDataXEle.Attribute("DocumentTypePath") != null)
                    {
                        string imagePath = requiredDocumentsDataXEle.Attribute("DocumentTypePath").Value;
                        string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                        DirectoryInfo candidateImgDir = new DirectoryInfo(baseDirectory);
                        if (!candidateImgDir.Exists) candidateImgDir.Create();

                        data.ImagePath = baseDirectory + imagePath;

                        // When the file is missing, ImagePath is cleared.
                        // GetRequriedDocumentTypeDataXEle then writes an empty path instead of
                        // stripping the base directory from a file that does not exist.
                        if (File.Exists(data.ImagePath))
                        {
                            BitmapImage candidateImg = new BitmapImage(new Uri(data.ImagePath));
                        }
                        else
                        {
                            data.ImagePath = string.Empty;
                        }
                    }
                    _requiredDocumentsBodyDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Appends one marks row per StudentMarksData child; other children are ignored. IYear,
        /// IIYear, Practical and Total must be whole-number text. Grade is not read back.
        /// </summary>
        public void GetStudentMarksBodyValues(XElement accountsXEle)
        {
            foreach (XElement StudentMarksDataXEle in accountsXEle.Elements())
            {
                if (StudentMarksDataXEle.Name.ToString() == "StudentMarksData")
                {
                    ApplicationFormSubjectWiseMarksBodyData data = new ApplicationFormSubjectWiseMarksBodyData();

                    data.Subjects = StudentMarksDataXEle.Attribute("Subjects").Value;

                    // This repeats the max marks used in AddSubjectsBody. A subject outside the
                    // five listed names keeps the default MaxMarks.
                    if (data.Subjects.Equals("English"))
                    {
                        data.MaxMarks = 200;
                    }
                    else if (data.Subjects.Equals("Physics"))
                    {
                        data.MaxMarks = 150;
                    }
                    else if (data.Subjects.Equals("Chemistry"))
                    {
                        data.MaxMarks = 150;
                    }
                    else if (data.Subjects.Equals("Botany"))
                    {
                        data.MaxMarks = 150;
                    }
                    else if (data.Subjects.Equals("Zoology"))
                    {
                        data.MaxMarks = 150;
                    }

                    data.IYear = Convert.ToInt32(StudentMarksDataXEle.Attribute("IYear").Value);
                    data.IIYear = Convert.ToInt32(StudentMarksDataXEle.Attribute("IIYear").Value);
                    data.Practical = Convert.ToInt32(StudentMarksDataXEle.Attribute("Practical").Value);
                    data.Total = Convert.ToInt32(StudentMarksDataXEle.Attribute("Total").Value);
                    data.Percentage = Convert.ToDecimal(StudentMarksDataXEle.Attribute("Percentage").Value);

                    _bodyDatasource.Add(data);
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
