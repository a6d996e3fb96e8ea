namespace PrivoLia
{
    /// <summary>
    /// Master record of a patient or patient group (hospital), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class PatientsMstData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// Master record of a restaurant table or table group, as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class TablesMstData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public CommonMstData Sections { get; set; } = new CommonMstData();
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
    }

    /// <summary>
    /// Master record of a gift voucher, as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class GiftVouchersMstData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// Master record of an area (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class AreaMstData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// Master record of an admission type (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class AdmissionTypesData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// Master record of an academic year (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalAcademicYearData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// Master record of a fee component (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalFeeComponentData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// Master record of a fee structure (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalFeeStructureData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// Master record of a student (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalStudentData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// Master record of a subject (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalSubjectsData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public CommonMstData SubjectType { get; set; } = new CommonMstData();
    }

    /// <summary>
    /// Master record of a teacher (education), as its tree node and screen hold it; BaseData
    /// carries its id, name and group.
    /// </summary>
    public class LocalTeachersData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
    }
}
