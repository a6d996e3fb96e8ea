namespace PrivoLia
{
    /// <summary>
    /// Master record of a patient or patient group (hospital), as its tree node and screen hold it; BaseData
    /// carries its id, name and group; the personal and contact details are held as a doctor's are.
    /// </summary>
    public class PatientsMstData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public MstType GroupData { get; set; } = new MstType();
        public DoctorsPersonalInfoMstData PatientsPersonalInfoMstData { get; set; } = new DoctorsPersonalInfoMstData();
        public DoctorsContactInfoMstData patientsContactInfoMstData = new DoctorsContactInfoMstData();
        public DoctorsContactInfoMstData PatientsContactInfoMstData { get { return patientsContactInfoMstData; } set { patientsContactInfoMstData = value; } }
    }

    /// <summary>
    /// Master record of a restaurant table or table group, as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class TablesMstData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public CommonMstData Sections { get; set; } = new CommonMstData();
        public MstType GroupData { get; set; } = new MstType();
        public int IsTemporaryTable { get; set; }
        public int Sequence { get; set; }
    }

    /// <summary>
    /// Master record of a designation's branch zone, as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class DesignationsMstBranchZonesData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public MstType GroupData { get; set; } = new MstType();
        public CommonMstData BranchZone { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// Master record of a gift voucher, as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class GiftVouchersMstData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public int Validation { get; set; }
        public MstType GroupData { get; set; } = new MstType();
    }

    /// <summary>
    /// Master record of an area (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class AreaMstData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public MstType GroupData { get; set; } = new MstType();
        public CommonMstData City { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// A document that an admission type asks for, with its details.
    /// </summary>
    public class AdmissionTypeDocumentTypeData
    {
        public CommonMstData DocumentType { get; set; } = new CommonMstData();
        public string Details { get; set; } = string.Empty;
        public string ErrorLabel { get; set; } = string.Empty;
        public string ToolTip { get; set; } = string.Empty;
    }

    /// <summary>
    /// A fee component of a fee structure: its amount, due date and description.
    /// </summary>
    public class FeeStructureFeeComponentData
    {
        public CommonMstData FeeComponent { get; set; } = new CommonMstData();
        public decimal Amount { get; set; }
        public System.DateTime DueDate { get; set; } = System.DateTime.Today;
        public string DueDateAsString { get { return DueDate.ToString("yyyy-MM-dd"); } }
        public string Description { get; set; } = string.Empty;
        public string ErrorLabel { get; set; } = string.Empty;
        public string ToolTip { get; set; } = string.Empty;
    }

    /// <summary>
    /// Master record of an admission type (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class AdmissionTypesData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public MstType GroupData { get; set; } = new MstType();
        public System.Collections.ObjectModel.ObservableCollection<AdmissionTypeDocumentTypeData> documentTypeDataSource = new System.Collections.ObjectModel.ObservableCollection<AdmissionTypeDocumentTypeData>();
        public System.Collections.ObjectModel.ObservableCollection<AdmissionTypeDocumentTypeData> DocumentTypeDataSource { get { return documentTypeDataSource; } set { documentTypeDataSource = value; } }
    }

    /// <summary>
    /// Master record of an academic year (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalAcademicYearData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public MstType GroupData { get; set; } = new MstType();
        public AcademicPeriodsData AcademicYearHeaderData { get; set; } = new AcademicPeriodsData();
        public System.Collections.ObjectModel.ObservableCollection<AcademicYearTermsData> AcademicYearTermsDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<AcademicYearTermsData>();
    }

    /// <summary>
    /// Master record of a fee component (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalFeeComponentData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public MstType GroupData { get; set; } = new MstType();
        public CommonMstData Type { get; set; } = new CommonMstData();
        public PartyMstData FinancialAccount { get; set; } = new PartyMstData();
        public int IsExaminationFee { get; set; }
        public int TransportationFee { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<LateFeeStructureData> LateFeeStructureDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<LateFeeStructureData>();
        public System.Collections.ObjectModel.ObservableCollection<FeeComponentBodyData> FeeComponentBodyDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<FeeComponentBodyData>();
    }

    /// <summary>
    /// Master record of a fee structure (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalFeeStructureData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public System.Collections.ObjectModel.ObservableCollection<FeeStructureFeeComponentData> FeeComponentsDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<FeeStructureFeeComponentData>();
        public MstType GroupData { get; set; } = new MstType();
    }

    /// <summary>
    /// Master record of a student (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group; the other parts are the student screen's tabs.
    /// </summary>
    public class LocalStudentData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public MstType GroupData { get; set; } = new MstType();
        public CommonMstData Branch { get; set; } = new CommonMstData();
        public string ImagePath { get; set; } = string.Empty;
        public string FatherImagePath { get; set; } = string.Empty;
        public string SignaturePath { get; set; } = string.Empty;
        public StudentGeneralInfoData StudentGenInfo { get; set; } = new StudentGeneralInfoData();
        public CurrentAcademicInfoData CurrentAcademicInfoData { get; set; } = new CurrentAcademicInfoData();
        public BankDetailsData BankDetails { get; set; } = new BankDetailsData();
        public WebLoginInfoData WebLoginInfoData { get; set; } = new WebLoginInfoData();
        public ManualAttendanceData ManualAttendanceData { get; set; } = new ManualAttendanceData();
        public System.Collections.ObjectModel.ObservableCollection<PreviousEducationInfoData> PreviousEduInfoDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<PreviousEducationInfoData>();
        public System.Collections.ObjectModel.ObservableCollection<OtherActivitiesData> OtherActivitiesDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<OtherActivitiesData>();
        public System.Collections.ObjectModel.ObservableCollection<SubjectData> OptionalSubjectsDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<SubjectData>();
    }

    /// <summary>
    /// Master record of a subject (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalSubjectsData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public CommonMstData SubjectType { get; set; } = new CommonMstData();
        public MstType GroupData { get; set; } = new MstType();
    }

    /// <summary>
    /// Master record of a teacher (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalTeachersData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public MstType GroupData { get; set; } = new MstType();
        public string ImagePath { get; set; } = string.Empty;
        public string SignaturePath { get; set; } = string.Empty;
        public StudentGeneralInfoData TeacherGenInfo { get; set; } = new StudentGeneralInfoData();
        public BankDetailsData BankDetails { get; set; } = new BankDetailsData();
        public System.Collections.ObjectModel.ObservableCollection<TeachersMasterQualificationData> TeachersQualificationDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<TeachersMasterQualificationData>();
        public System.Collections.ObjectModel.ObservableCollection<TeachersMasterExperienceData> TeachersExperienceDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<TeachersMasterExperienceData>();
        public System.Collections.ObjectModel.ObservableCollection<StudentAdmissionRequiredDocumentsBodyData> TeachersDocumentsDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<StudentAdmissionRequiredDocumentsBodyData>();
        public System.Collections.ObjectModel.ObservableCollection<PreviousEducationInfoData> ClassesDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<PreviousEducationInfoData>();
        public System.Collections.ObjectModel.ObservableCollection<SubjectData> SubjectsDataSource { get; set; } = new System.Collections.ObjectModel.ObservableCollection<SubjectData>();
    }

    /// <summary>
    /// Master record of a disease (hospital), as its screen holds it; BaseData carries its id, name
    /// and group, SpecializationData the doctors' specialization it belongs to.
    /// </summary>
    public class DiseasesMstData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public PartyMstData SpecializationData { get; set; } = new PartyMstData();
    }
}
