/*
 * Holds the working state behind the education management screens: single header, body and footer
 * records, the grid collections that show them, and many lookup lists drawn from master data
 * through ListHelper. The constructor creates every collection, seeds several grids with one
 * starting row that is also kept in its own field, and loads most lookups. Helper methods turn the
 * master lists into entries for checkbox combos, parse student records out of XML, and write the
 * header record and the current menu and transaction ids into a Header/HeaderData XML element.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using TalleTor;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        /// <summary>
        /// Header record that GetHeaderDataXElement serializes; it is built with a reference back
        /// to this view-model.
        /// </summary>
        public EducationManagementHeaderData _headerData;
        /// <summary>
        /// A second header record built the same way, kept apart from _headerData so its values
        /// don't mix with the main header.
        /// </summary>
        public EducationManagementHeaderData _editedDataForClassTransfer;
        /// <summary>
        /// The constructor adds this same object as the first row of _bodyDataSource, so changes
        /// through either reference touch one record.
        /// </summary>
        public EducationManagementBodyData _bodyData;
        /// <summary>
        /// Also the first item of _summaryDataSource after construction.
        /// </summary>
        public EducationManagementFooterData _summaryData;
        public ObservableCollection<EducationManagementFooterData> _summaryDataSource;
        public ObservableCollection<AssignTimeTableToClasBodyData> _assignTimeTabletoClassBodySource;
        public ObservableCollection<AssignTimeTabletoTeacherBodyData> _assignTimeTabletoTeachersBodySource;
        public ObservableCollection<AssignTimeTabletoTeacherClassSectionData> _assignTimeTabletoClassSectionBodySource;
        /// <summary>
        /// The constructor makes this the first row of _feeCollectionBodyDataSource, and
        /// _feeCollectionSummaryData the first item of _feeCollectionSummaryDataSource.
        /// </summary>
        public EduMgmtFeeCollectionBodyData _feeCollectionBodyData;
        public EduMgmtFeeCollectionSummaryData _feeCollectionSummaryData;
        public ObservableCollection<EduMgmtFeeCollectionSummaryData> _feeCollectionSummaryDataSource;
        public ObservableCollection<EduMgmtFeeCollectionBodyData> _feeCollectionBodyDataSource;
        public ObservableCollection<AssignFeeStructureStudentBodyData> _studentBodyDataSource;
        public ObservableCollection<EducationManagementBodyData> _bodyDataSource;
        public ObservableCollection<EducationManagementBodyData> _subjectsDataSource;
        public ObservableCollection<EducationManagementBodyData> _EditedbodyDataSource;
        public ObservableCollection<RequiredDocumentsData> _documentsBodyDataSource;
        public ObservableCollection<SchoolMaterialIssueBodyData> _schoolMaterialIssueBodyDataSource;
        /// <summary>
        /// Also the single item the constructor puts in _footerDataSource.
        /// </summary>
        public SchoolMaterialIssueSummaryData _footerData;
        public ObservableCollection<SchoolMaterialIssueSummaryData> _footerDataSource;
        public ObservableCollection<PrivoLia.TransactionsModel.PaymentsData> _paymentsDataSource;
        public ObservableCollection<EducationManagementBodyData> _subwiseExistingDataSource;
        public ManualAttendanceData _manualAttendanceData;
        public List<CommonMstData> ToClassList;
        public List<CommonMstData> FromSectionList;
        public List<CommonMstData> ToSectionList;
        /// <summary>
        /// LateFeeStructureList, FeeComponentList, HolidayList, GradeStructuresList, GradeList,
        /// ExamTypesList, SubjectTypeList, AdmissionTypeList, DocumentTypesList and StatusList have
        /// no initializer and the constructor does not set them, so they stay null until something
        /// assigns them.
        /// </summary>
        public List<CommonMstData> LateFeeStructureList;
        public List<CommonMstData> FeeComponentList;
        public List<CommonMstData> HolidayList;
        public List<CommonMstData> GradeStructuresList;
        public List<CommonMstData> GradeList;
        public List<CommonMstData> TeachersList;
        public List<CommonMstData> ExamTypesList;
        public List<CommonMstData> SubjectTypeList;
        public List<CommonMstData> AdmissionTypeList;
        public List<CommonMstData> DocumentTypesList;
        public List<CommonMstData> ReasonsList;
        public List<string> StatusList;
        /// <summary>
        /// These start empty; the GetComboCheckBox methods below return new lists and do not fill
        /// these fields.
        /// </summary>
        public List<SectionSelectionCommonMstData> ComboCheckBoxFeeStructureList = new List<SectionSelectionCommonMstData>();
        public List<SectionSelectionCommonMstData> ComboCheckBoxExamsList = new List<SectionSelectionCommonMstData>();
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> BankNameList = new List<CommonMstData>();
        public List<CommonMstData> PriceList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> AcademicYearList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        /// <summary>
        /// Loaded from ClassesMst in the constructor and then replaced by the branch-filtered list
        /// each time GetComboCheckBoxClassesList runs.
        /// </summary>
        public List<CommonMstData> ClassList = new List<CommonMstData>();
        public List<CommonMstData> SubjectList = new List<CommonMstData>();
        /// <summary>
        /// Source for GetComboCheckBoxSectionList; while it is empty that method returns only the
        /// "All" entry.
        /// </summary>
        public List<CommonMstData> SectionList = new List<CommonMstData>();
        public List<CommonMstData> FeeStructureList = new List<CommonMstData>();
        /// <summary>
        /// Source for GetComboCheckBoxFeeStructureList.
        /// </summary>
        public List<CommonMstData> FilteredFeeStructuresList = new List<CommonMstData>();
        public List<CommonMstData> StudentList = new List<CommonMstData>();
        public List<CommonMstData> SubjectsList = new List<CommonMstData>();
        public List<CommonMstData> OptionalSubjectsList = new List<CommonMstData>();
        /// <summary>
        /// Source for GetComboCheckBoxExamsList.
        /// </summary>
        public List<CommonMstData> ExamsList = new List<CommonMstData>();
        public List<CommonMstData> ClassWiseStudentsList = new List<CommonMstData>();
        public List<CommonMstData> GetTCIssuedStudents = new List<CommonMstData>();
        public List<MstType> GetProductGroupList;
        /// <summary>
        /// The constructor replaces this empty list with the very same list object as
        /// FeeAccountsList, so both names then share one list.
        /// </summary>
        public List<PartyMstData> PenaltyAccountList = new List<PartyMstData>();
        public List<ItemMstData> ProductList = new List<ItemMstData>();
        public List<PartyMstData> FeeAccountsList = new List<PartyMstData>();
        public List<string> PeriodsList = new List<string>();
        public List<int> Monthslist = new List<int>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> StudentsListforEditMode = new List<CommonMstData>();
        public List<PartyMstData> ContraAccountList = new List<PartyMstData>();
        public List<string> listofSelectedFeeStructuresForEditMode = new List<string>();
        public List<SectionSelectionCommonMstData> editedFSList = new List<SectionSelectionCommonMstData>() ;
        public List<SectionSelectionCommonMstData> editedClassList = new List<SectionSelectionCommonMstData>();
        public List<SectionSelectionCommonMstData> editedExamsList = new List<SectionSelectionCommonMstData>();
        public List<string> listofSelectedSectionForEditMode = new List<string>();
        public List<string> listofSelectedExamsForEditMode = new List<string>();
        /// <summary>
        /// Written into the header XML as MenuItemId.
        /// </summary>
        public int _menuItemId;
        ListHelper lh;
        VoucherDataHelper vdh;
        public List<CommonMstData> AllSubjectsList = new List<CommonMstData>();
        public List<CommonMstData> EditedSubjectsList = new List<CommonMstData>();
        public List<SectionSelectionCommonMstData> ComboCheckBoxSectionList = new List<SectionSelectionCommonMstData>();
        public List<SectionSelectionCommonMstData> ComboCheckBoxClassList = new List<SectionSelectionCommonMstData>();
        public List<SectionSelectionCommonMstData> ComboCheckBoxSubjectList = new List<SectionSelectionCommonMstData>();
        /// <summary>
        /// Written into the header XML as TransId; it is 0 unless something sets it.
        /// </summary>
        public long _transId;
        public List<MstType> ToClassGroupList = new List<MstType>();
        public List<GenearteFeeReceivablesStudents> transpotationDetailsList;
        public List<PartyMstData> IncomeAccountList = new List<PartyMstData>();
        public List<PartyMstData> CashCardAccountList = new List<PartyMstData>();
        public List<CommonMstData> SecondLanguageList = new List<CommonMstData>();
        private CommonMstData editSection;
        private CommonMstData editToSection;
        public List<XElement>OptSubjectsList;
        /// <summary>
        /// Builds every collection first and then loads the lookup lists, so no grid source is null
        /// when the screen binds to it.
        /// </summary>
        public EducationManagementViewModel(int menuItemId)
        {
            lh = new ListHelper();
            vdh = new VoucherDataHelper();
            _menuItemId = menuItemId;
            _assignTimeTabletoClassBodySource = new ObservableCollection<AssignTimeTableToClasBodyData>();
            _assignTimeTabletoTeachersBodySource = new ObservableCollection<AssignTimeTabletoTeacherBodyData>();
            // Header, body and several row types take this view-model so they can reach its shared
            // lists and records.
            _headerData = new EducationManagementHeaderData(this);
            _editedDataForClassTransfer = new EducationManagementHeaderData(this);
            _subwiseExistingDataSource = new ObservableCollection<EducationManagementBodyData>();
            _bodyData = new EducationManagementBodyData(this);
            _bodyDataSource = new ObservableCollection<EducationManagementBodyData>();
            // The body grid starts with one row, and _bodyData is that row.
            _bodyDataSource.Add(_bodyData);
            _subjectsDataSource = new ObservableCollection<EducationManagementBodyData>();
            _EditedbodyDataSource = new ObservableCollection<EducationManagementBodyData>();
            _documentsBodyDataSource = new ObservableCollection<RequiredDocumentsData>();
            _summaryData = new EducationManagementFooterData(this);
            _summaryDataSource = new ObservableCollection<EducationManagementFooterData>();
            _summaryDataSource.Add(_summaryData);
            _assignTimeTabletoClassSectionBodySource = new ObservableCollection<AssignTimeTabletoTeacherClassSectionData>();
            // Unlike the other seeded grids, this starting row is built without a reference back
            // to the view-model and is not kept in a field.
            _assignTimeTabletoClassSectionBodySource.Add(new AssignTimeTabletoTeacherClassSectionData());
            _feeCollectionSummaryData = new EduMgmtFeeCollectionSummaryData();
            _feeCollectionSummaryDataSource = new ObservableCollection<EduMgmtFeeCollectionSummaryData>();
            _feeCollectionSummaryDataSource.Add(_feeCollectionSummaryData);
            _feeCollectionBodyData = new EduMgmtFeeCollectionBodyData(this);
            _feeCollectionBodyDataSource = new ObservableCollection<EduMgmtFeeCollectionBodyData>();
            _feeCollectionBodyDataSource.Add(_feeCollectionBodyData);
            _studentBodyDataSource = new ObservableCollection<AssignFeeStructureStudentBodyData>();
            _schoolMaterialIssueBodyDataSource = new ObservableCollection<SchoolMaterialIssueBodyData>();
            _schoolMaterialIssueBodyDataSource.Add(new SchoolMaterialIssueBodyData(this));
            _footerData = new SchoolMaterialIssueSummaryData();
            _footerDataSource = new ObservableCollection<SchoolMaterialIssueSummaryData>();
            _footerDataSource.Add(_footerData);
            _paymentsDataSource = new ObservableCollection<PrivoLia.TransactionsModel.PaymentsData>();

            _manualAttendanceData = new ManualAttendanceData();

            // Each lookup is a separate ListHelper call for one master type; the results replace
            // the field initializers.
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.EmployeeMst);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherTypeMst);
            BankNameList = lh.GetCommonMstDataList(MstTypeId.BankMst);
            ReasonsList = lh.GetCommonMstDataList(MstTypeId.ReasonsMst);

            TeachersList = lh.GetCommonMstDataList(MstTypeId.EmployeesForEduMgmtMst);
            ClassList = lh.GetCommonMstDataList(MstTypeId.ClassesMst);
            ToClassList = lh.GetCommonMstDataList(MstTypeId.ClassesMst);
            // Products and contra accounts use the Top50 variants of the helper rather than the
            // full-list call used for the other masters.
            ProductList = lh.GetTop50ItemMstDataList(MstTypeId.ProductMst);
            PriceList = lh.GetCommonMstDataList(MstTypeId.PriceListMst);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClassMst);
            UnitList = lh.GetCommonMstDataList(MstTypeId.UnitMst);
            ContraAccountList = lh.GetTop50PartyMstDataList(MstTypeId.FeeAccount);
            // SizeList is loaded from GradeMst and ColorList from VehicleMst.
            SizeList = lh.GetCommonMstDataList(MstTypeId.GradeMst);
            ColorList = lh.GetCommonMstDataList(MstTypeId.VehicleMst);
            SecondLanguageList = lh.GetCommonMstDataList(MstTypeId.SecondLanguagesMst);
            // Appends the party lists for each account type in AccountsGroup one after another, in
            // the group's order; for a group of three ids FeeAccountsList gets three batches.
            // Entries present under more than one type are not merged.
            foreach (int id in new MstTypeGroup().AccountsGroup)
            {
                List<PartyMstData> partyMstData = lh.GetTop50PartyMstDataList(id);
                FeeAccountsList.AddRange(partyMstData);
            }
            // Assigns the same list object, so later changes to FeeAccountsList also show in
            // PenaltyAccountList and the other way round.
            PenaltyAccountList = FeeAccountsList;
            transpotationDetailsList = new List<GenearteFeeReceivablesStudents>();
            ToClassGroupList = lh.GetGroupList(MstTypeId.CLASSESLISTMASTERLIST);
            // Passes the whole AccountsGroup to one overload in a single call, unlike the per-id
            // loop that fills FeeAccountsList.
            IncomeAccountList = lh.GetTop50PartyMstDataList(new MstTypeGroup().AccountsGroup);
            CashCardAccountList = lh.GetTop50PartyMstDataList(new MstTypeGroup().CashBankODAccountsGroup);
            FromSectionList = new List<CommonMstData>();
            ToSectionList = new List<CommonMstData>();
            OptSubjectsList = new List<XElement>();
        }
        /// <summary>
        /// Returns a new list that starts with an "All" entry of Id 0, followed by one entry per
        /// SectionList item in its order. For SectionList [A (5), B (7)] the result is [All (0), A
        /// (5), B (7)]. Id 0 therefore marks the "All" choice, not a real section.
        /// </summary>
        public List<SectionSelectionCommonMstData> GetComboCheckBoxSectionList()
        {
            List<SectionSelectionCommonMstData> tempList = new List<SectionSelectionCommonMstData>();
            tempList.Add(new SectionSelectionCommonMstData(0, "All"));
            foreach (CommonMstData commonMstData in SectionList)
            {
                SectionSelectionCommonMstData c1MstData = new SectionSelectionCommonMstData(commonMstData.Id, commonMstData.Name);
                tempList.Add(c1MstData);
            }
            return tempList;
        }
        /// <summary>
        /// Side effect: ClassList is replaced by the classes of branchId before the combo list is
        /// built, so later readers of ClassList see only that branch. The result is "All" (Id 0)
        /// followed by those classes in order.
        /// </summary>
        public List<SectionSelectionCommonMstData> GetComboCheckBoxClassesList(long branchId)
        {
            ClassList = lh.GetClassesListBasedOnBranchId(branchId);
            List<SectionSelectionCommonMstData> tempList = new List<SectionSelectionCommonMstData>();
            tempList.Add(new SectionSelectionCommonMstData(0, "All"));
            foreach (CommonMstData commonMstData in ClassList)
            {
                SectionSelectionCommonMstData c1MstData = new SectionSelectionCommonMstData(commonMstData.Id, commonMstData.Name);
                tempList.Add(c1MstData);
            }
            return tempList;
        }
        /// <summary>
        /// Unlike the section and class versions, this adds no "All" entry, so an empty
        /// FilteredFeeStructuresList gives an empty result.
        /// </summary>
        public List<SectionSelectionCommonMstData> GetComboCheckBoxFeeStructureList()
        {
            List<SectionSelectionCommonMstData> tempList = new List<SectionSelectionCommonMstData>();
            foreach (CommonMstData commonMstData in FilteredFeeStructuresList)
            {
                SectionSelectionCommonMstData c1MstData = new SectionSelectionCommonMstData(commonMstData.Id, commonMstData.Name);
                tempList.Add(c1MstData);
            }
            return tempList;
        }
        /// <summary>
        /// Copies ExamsList into combo entries with no "All" entry; an empty ExamsList gives an
        /// empty list.
        /// </summary>
        public List<SectionSelectionCommonMstData> GetComboCheckBoxExamsList()
        {
            List<SectionSelectionCommonMstData> tempList = new List<SectionSelectionCommonMstData>();
            foreach (CommonMstData commonMstData in ExamsList)
            {
                SectionSelectionCommonMstData c1MstData = new SectionSelectionCommonMstData(commonMstData.Id, commonMstData.Name);
                tempList.Add(c1MstData);
            }
            return tempList;
        }
        /// <summary>
        /// Builds one CommonMstData from each child element of dataXEle, whatever the element's
        /// name, and keeps document order. Every child must carry the Name, MstId, Code,
        /// Description, Inactive and ParentId attributes. A missing one makes .Value throw
        /// NullReferenceException, and a non-numeric MstId, Inactive or ParentId makes Convert
        /// throw FormatException. MstId becomes Id. A parent with no children yields an empty list.
        /// </summary>
        public List<CommonMstData> GetStudentsList(XElement dataXEle)
        {
            List<CommonMstData> tempList = new List<CommonMstData>();
            foreach (XElement itemXEle in dataXEle.Elements())
            { 

                CommonMstData commonMstData = new CommonMstData();
                commonMstData.Name = itemXEle.Attribute("Name").Value;
                commonMstData.Id = Convert.ToInt64(itemXEle.Attribute("MstId").Value);
                commonMstData.Code = itemXEle.Attribute("Code").Value;
                commonMstData.Description = itemXEle.Attribute("Description").Value;
                commonMstData.Inactive = Convert.ToInt32(itemXEle.Attribute("Inactive").Value);
                commonMstData.ParentId = Convert.ToInt64(itemXEle.Attribute("ParentId").Value);
                tempList.Add(commonMstData);
            }
            return tempList;
        }
        /// <summary>
        /// Returns a Header element that wraps a single HeaderData element whose attributes follow
        /// a generic voucher header layout. Branch and ContraAccount (with BaseData), PriceList,
        /// BankName, VoucherType, Executive, Section, ToSection, Reason, ToClassGroup and TaxClass
        /// must all be non-null, or reading their Id throws. A null value such as Remarks would
        /// make the XAttribute constructor throw ArgumentNullException.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement outerXEle = new XElement("Header");
            // Education values are stored in the generic slots: StudentPreviousGroupId goes to
            // WarehouseId, BankName to AgentId, Section and ToSection to DepartmentId and
            // DivisionId, Reason to ProjectId, ToClassGroup to RouteId, ACRGZ to BeatId, ST to
            // MRVNoId, InstrumentNo and ChequeDate to LRNo and LRDate, InstrumentType and
            // InstrumentDetails to Broker and Waybill, AmountPaid to ExchangeRate, and RegVNo to
            // BRSStatus. Slots with no matching value are written as 0 or an empty string, and
            // BRSClearDate always takes the session's default date.
            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("WarehouseId", _headerData.StudentPreviousGroupId),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", _headerData.RST),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.BankName.Id),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.Section.Id),
                new XAttribute("DivisionId", _headerData.ToSection.Id),
                new XAttribute("ProjectId", _headerData.Reason.Id),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", _headerData.ACRGZ),
                new XAttribute("RouteId", _headerData.ToClassGroup.Id),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", _headerData.ST),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.InstrumentNo),
                new XAttribute("LRDate",_headerData.ChequeDate),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.InstrumentType),
                new XAttribute("Waybill", _headerData.InstrumentDetails),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", _headerData.AmountPaid),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", _headerData.RegVNo),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // Callers receive the outer Header element, not HeaderData itself.
            outerXEle.Add(headerDataXEle);
            return outerXEle;
        }
    }
}
