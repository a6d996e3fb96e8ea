/*
 * Holds the lookup lists and the header and body state of a student attendance screen, and turns
 * that state into XML for saving. The constructor stores the menu and transaction ids, builds the
 * header and body objects around this instance, and loads voucher types, branches and executives
 * through ListHelper. Two builders read the header from the screen's single _headerData, and two
 * ForImport builders take most of their values from one imported StudentAttendanceDataNew row.
 * Each builder still takes a few values from _headerData, such as the branch or the academic year.
 * Every builder returns a wrapper element holding one child, whose attributes are mostly fixed
 * zeros or empty strings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Every builder below reads _menuItemId and _transId, so these values go into each XML element
    /// this instance produces.
    /// </summary>
    public class StudentAttendanceViewModel
    {
        #region ::: MASTER LISTS :::

        //CommonModels
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        /// <summary>
        /// Starts empty; the constructor does not fill it, so it stays empty until assigned from
        /// outside.
        /// </summary>
        public List<CommonMstData> AcademicYearList = new List<CommonMstData>();
        /// <summary>
        /// Starts empty, like AcademicYearList, and the constructor leaves it that way.
        /// </summary>
        public List<CommonMstData> AcademicPeriodsList  = new List<CommonMstData>();
        /// <summary>
        /// Starts empty and is not loaded by the constructor.
        /// </summary>
        public List<CommonMstData> ClassList = new List<CommonMstData>();
        /// <summary>
        /// Starts empty and is not loaded by the constructor.
        /// </summary>
        public List<CommonMstData> SectionList = new List<CommonMstData>();

        //MdmModels
        public List<PartyMstData> BranchList;
        /// <summary>
        /// Filled by the constructor; unlike the lists above it has no initializer, so only the
        /// constructor's assignment keeps it from being null.
        /// </summary>
        public List<CommonMstData> ExecutiveList;
        /// <summary>
        /// Has no initializer and the constructor does not assign it, so it is null until set from
        /// outside.
        /// </summary>
        public List<CommonMstData> TeachersList;
        /// <summary>
        /// Null until set from outside, like TeachersList.
        /// </summary>
        public List<CommonMstData> SubjectsList; 

        #endregion

        #region ::: VIEW MODELS :::

        /// <summary>
        /// Created in the constructor and used there to load the master lists.
        /// </summary>
        private ListHelper lh;

        /// <summary>
        /// The two ids are stored before the header and body objects are built, so both objects
        /// receive this instance with the ids already set.
        /// </summary>
        public StudentAttendanceViewModel(int menuItemId, int transId)
        {
            lh = new ListHelper();

            _menuItemId = menuItemId;
            _transId = transId;

            _headerData = new EducationManagementHeaderData(this);
            _bodyData = new StudentAttendanceDataNew(this);
            // Starts empty; ClearingBodyValues empties this same collection rather than replacing
            // it.
            _bodyDataSource = new ObservableCollection<StudentAttendanceDataNew>();
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
            // The id of a branch item is read as Branch.BaseData.Id when the header XML is built.
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.Branch);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
        }

        /// <summary>
        /// Public and shared with the screen; the builders read its values when they run, not when
        /// this instance is created.
        /// </summary>
        public EducationManagementHeaderData _headerData;
        public StudentAttendanceDataNew _bodyData;
        public ObservableCollection<StudentAttendanceDataNew> _bodyDataSource;

        #endregion

        #region ::: SETTERS :::

        private ObservableCollection<StudentAttendanceDataNew> filterdList = new ObservableCollection<StudentAttendanceDataNew>();

        /// <summary>
        /// Starts empty; nothing in this class fills or reads it.
        /// </summary>
        public List<CommonMstData> StudentsList = new List<CommonMstData>();
        /// <summary>
        /// Starts empty; nothing in this class fills or reads it.
        /// </summary>
        public List<int> SelectedDaysList = new List<int>();
        public int _menuItemId;
        public long _transId;
      
        /// <summary>
        /// Resets only Remarks, leaving every other header value in place; an empty string, not
        /// null, keeps the Remarks attribute buildable, because XAttribute throws on a null value.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.Remarks = string.Empty;
        }
        /// <summary>
        /// Empties the row collection only; _bodyData and the header keep their values.
        /// </summary>
        public void ClearingBodyValues()
        {
            _bodyDataSource.Clear();
        }
        #endregion
        #region ::: XElement Conversions :::

        /// <summary>
        /// Branch (with its BaseData), VoucherType and Executive must be non-null, or reading their
        /// ids throws NullReferenceException. The same holds for RefBillNo and Remarks, since
        /// XAttribute rejects null values. LRDate takes the clock time at the moment of the call,
        /// and XAttribute writes it in XML date-time form.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            var headerDataXElement = new XElement("Header");
            var headerDataXElement1 = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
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
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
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
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", System.DateTime.Now),
                new XAttribute("Remarks", _headerData.Remarks),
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
            // Produces <Header><HeaderData .../></Header>, a single child under the wrapper.
            headerDataXElement.Add(headerDataXElement1);
            return headerDataXElement;
        }
        
        /// <summary>
        /// Every header object read here must be set before the call, or it throws
        /// NullReferenceException: AcademicYear, Class, Section, FeeStructure, LateFeeStructure,
        /// Teacher, Exam, GradeStructure, Subject, ExamType, Student, AdmissionType, PenaltyAccount
        /// with its BaseData, and ProductGroup. EffectiveDate takes the start date and
        /// AttendanceFor takes the end date. For example, a start of the 1st and an end of the 30th
        /// yield EffectiveDate of the 1st and AttendanceFor of the 30th.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElement()
        {
            var headerDataXElement = new XElement("EduMgmtHeader");
            var headerDataXElement1 = new XElement("EduMgmtHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId",_headerData.AcademicYear.Id),
                new XAttribute("AcademicTermId",_headerData.AcademicYear.Id),
                new XAttribute("ClassId",_headerData.Class.Id),
                new XAttribute("SectionId",_headerData.Section.Id),
                new XAttribute("FeeStructureId",_headerData.FeeStructure.Id),
                new XAttribute("LateFeeStructureId",_headerData.LateFeeStructure.Id),
                new XAttribute("EffectiveDate",_headerData.StartDateAsString),
                new XAttribute("CourseId", 0),
                new XAttribute("SpecialisationId", 0),
                new XAttribute("TeacherId",_headerData.Teacher.Id),
                new XAttribute("NoOfPeriods",_headerData.NoOfPeriods),
                new XAttribute("NoOfSubjects",_headerData.NoOfSubjects),
                new XAttribute("RoomNoId", 0),
                new XAttribute("ExamId",_headerData.Exam.Id),
                new XAttribute("GradeStructureId",_headerData.GradeStructure.Id),
                new XAttribute("SubjectId",_headerData.Subject.Id),
                new XAttribute("ExamTypeId",_headerData.ExamType.Id),
                new XAttribute("ExamDate",_headerData.ExamDateAsString),
                new XAttribute("StudentId", _headerData.Student.Id),
                new XAttribute("RollNo", string.Empty),
                new XAttribute("HTNo",_headerData.HallTicketNo),
                new XAttribute("AcademicPeriodId",0),
                new XAttribute("AttendanceFor",_headerData.EndDateAsString),
                new XAttribute("NewRoomNoId", 0),
                new XAttribute("AdmissionNo", string.Empty),
                new XAttribute("AdmissionTypeId",_headerData.AdmissionType.Id),
                new XAttribute("AdmissionQuotaTypeId", 0),
                new XAttribute("AccountId",_headerData.PenaltyAccount.BaseData.Id),
                new XAttribute("AmountPaid",_headerData.AmountPaid),
                new XAttribute("InstrumentNo",_headerData.InstrumentNo),
                new XAttribute("Transportation",_headerData.Transportation),
                new XAttribute("CopyRollNoToHTNo",_headerData.CopyRollNoToHTNo),
                new XAttribute("RouteId", 0),
                new XAttribute("ByStudent",_headerData.ByStudent),
                new XAttribute("ByAdmissionNo",_headerData.ByAdmissionNo),
                new XAttribute("MonthNo",_headerData.Month),
                new XAttribute("ProductGroup",_headerData.ProductGroup.Id)
                );
            // Produces <EduMgmtHeader><EduMgmtHeaderData .../></EduMgmtHeader>.
            headerDataXElement.Add(headerDataXElement1);
            return headerDataXElement;
        }
        #endregion
        #region ::: EDONET :::

        #region IMPORT EXCEL
       
        /// <summary>
        /// Builds the same attribute set as GetHeaderDataXElement, so a reader of the XML sees the
        /// same shape for typed entry and import. Date, VoucherType, RefBillNo, RefBillDate and
        /// Remarks come from the imported row, and the branch still comes from _headerData. DueDate
        /// takes LoginUserSession._defaultDate and ExecutiveId is fixed at 0 instead of reading the
        /// screen. The row's RefBillNo and Remarks must not be null, because XAttribute throws on
        /// null.
        /// </summary>
        public XElement GetHeaderDataXElementForImport(StudentAttendanceDataNew data)
        {
            var headerDataXElement = new XElement("Header");
            var headerDataXElement1 = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                    new XAttribute("Date", data.DateAsyyyyMMdd), 
                new XAttribute("DueDate", LoginUserSession._defaultDate), //DueDate
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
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
                    new XAttribute("VoucherTypeId", data.VoucherType.Id),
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
                    new XAttribute("RefBillNo", data.RefBillNo),
                    new XAttribute("RefBillDate", data.RefBillDateAsString),
                    new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", System.DateTime.Now),
                    new XAttribute("Remarks", data.Remarks),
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
            
            // Same wrapper as the typed-entry header: <Header> around one <HeaderData>.
            headerDataXElement.Add(headerDataXElement1);
            return headerDataXElement;
        }
       
        /// <summary>
        /// Builds the same attribute set as GetEduMgmtHeaderDataXElement, but only Class, Section
        /// and Teacher come from the imported row. The academic year, start date and end date come
        /// from _headerData, and every other field is fixed at 0 or empty. For example, two
        /// imported rows in different classes give two elements that differ in ClassId but share
        /// AcademicYearId and AttendanceFor. Only the row's Class, Section and Teacher and the
        /// header's AcademicYear must be non-null.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForImport(StudentAttendanceDataNew data)
        {
            var headerDataXElement = new XElement("EduMgmtHeader");
            var headerDataXElement1 = new XElement("EduMgmtHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                    new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                    new XAttribute("AcademicTermId", _headerData.AcademicYear.Id),
                    new XAttribute("ClassId", data.Class.Id),
                    new XAttribute("SectionId", data.Section.Id), 
                new XAttribute("FeeStructureId", 0),
                new XAttribute("LateFeeStructureId", 0),
                    new XAttribute("EffectiveDate", _headerData.StartDateAsString),
                new XAttribute("CourseId", 0),
                new XAttribute("SpecialisationId", 0),
                    new XAttribute("TeacherId", data.Teacher.Id),
                new XAttribute("NoOfPeriods", 0),
                new XAttribute("NoOfSubjects", 0),
                new XAttribute("RoomNoId", 0),
                new XAttribute("ExamId", 0),
                new XAttribute("GradeStructureId", 0),
                new XAttribute("SubjectId", 0),
                new XAttribute("ExamTypeId", 0),
                new XAttribute("ExamDate", LoginUserSession._defaultDate),
                new XAttribute("StudentId", 0),
                new XAttribute("RollNo", string.Empty),
                new XAttribute("HTNo", string.Empty),
                new XAttribute("AcademicPeriodId", 0),
                    new XAttribute("AttendanceFor", _headerData.EndDateAsString),
                new XAttribute("NewRoomNoId", 0),
                new XAttribute("AdmissionNo", string.Empty),
                new XAttribute("AdmissionTypeId", 0),
                new XAttribute("AdmissionQuotaTypeId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("AmountPaid", 0m),
                new XAttribute("InstrumentNo", string.Empty),
                new XAttribute("Transportation", string.Empty),
                new XAttribute("CopyRollNoToHTNo", string.Empty),
                new XAttribute("RouteId", 0),
                new XAttribute("ByStudent", 0),
                new XAttribute("ByAdmissionNo", 0),
                new XAttribute("MonthNo", 0),
                new XAttribute("ProductGroup", 0)
                );
            // Produces <EduMgmtHeader> around one <EduMgmtHeaderData>, matching the typed-entry
            // builder.
            headerDataXElement.Add(headerDataXElement1);
            return headerDataXElement;
        }
        #endregion 
        #endregion
    }
}
