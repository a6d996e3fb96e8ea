using System;

namespace PrivoLia
{
    // The parts of a student master (LocalStudentData) that StudentViewModel clears, saves and
    // copies, written from the members it and the student screens use.

    /// <summary>
    /// A student's general, address and previous-study details.
    /// </summary>
    public class StudentGeneralInfoData
    {
        public DateTime DOB { get; set; } = DateTime.Now;
        public string DOBAsString { get { return DOB.ToString("yyyy-MM-dd"); } }
        public int Age { get; set; }
        public CommonMstData Gender { get; set; } = new CommonMstData();
        public CommonMstData Caste { get; set; } = new CommonMstData();
        public decimal Height { get; set; }
        public decimal Weight { get; set; }
        public decimal MarksPercentage { get; set; }
        public decimal MarksInEnglish { get; set; }
        public string Father { get; set; } = string.Empty;
        public string Guardian { get; set; } = string.Empty;
        public string Mother { get; set; } = string.Empty;
        public string Profession { get; set; } = string.Empty;
        public string BloodGroup { get; set; } = string.Empty;
        public string IdentityMark1 { get; set; } = string.Empty;
        public string IdentityMark2 { get; set; } = string.Empty;
        public string Document1 { get; set; } = string.Empty;
        public string Document2 { get; set; } = string.Empty;
        public string MotherTongue { get; set; } = string.Empty;
        public string Sibblings { get; set; } = string.Empty;
        public string Nationality { get; set; } = string.Empty;
        public string Address1 { get; set; } = string.Empty;
        public string Address2 { get; set; } = string.Empty;
        public string Address3 { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string State { get; set; } = string.Empty;
        public string Country { get; set; } = string.Empty;
        public string PIN { get; set; } = string.Empty;
        public string MobileNo { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string AadharCardNo { get; set; } = string.Empty;
        public string CertificateNo { get; set; } = string.Empty;
        public string IncomeCertificateNo { get; set; } = string.Empty;
        public string PreviousClass { get; set; } = string.Empty;
        public string PassedInOneAttempt { get; set; } = string.Empty;
        public string NameOfCollege { get; set; } = string.Empty;
        public string MartialStatus { get; set; } = string.Empty;
        public string AnnualIncome { get; set; } = string.Empty;
        public string TestHTNo { get; set; } = string.Empty;
        public string MarksinEntranceTest { get; set; } = string.Empty;
        public string ExtraActivity { get; set; } = string.Empty;
        public string GamesAndSports { get; set; } = string.Empty;
        public string SSCHTNo { get; set; } = string.Empty;
        public string InterHTNo { get; set; } = string.Empty;
        public string QualifyingExam { get; set; } = string.Empty;
        public string PreviousGroup { get; set; } = string.Empty;
        public string Medium { get; set; } = string.Empty;
        /// <summary>A teacher's date of joining (the teachers master keeps its general info here).</summary>
        public DateTime DOJ { get; set; } = DateTime.Now;
    }

    /// <summary>
    /// A row of the student's previous education.
    /// </summary>
    public class PreviousEducationInfoData
    {
        public CommonMstData Class { get; set; } = new CommonMstData();
        public CommonMstData AcademicYear { get; set; } = new CommonMstData();
        public string Institute { get; set; } = string.Empty;
        public string Board { get; set; } = string.Empty;
        public decimal Marks { get; set; }
        public string Grade { get; set; } = string.Empty;
        public string ErrorLabel { get; set; } = string.Empty;
        public string ToolTip { get; set; } = string.Empty;
    }

    /// <summary>
    /// A row of the student's other activities.
    /// </summary>
    public class OtherActivitiesData
    {
        public string Activity { get; set; } = string.Empty;
        public string Info { get; set; } = string.Empty;
    }

    /// <summary>
    /// The student's bank account.
    /// </summary>
    public class BankDetailsData
    {
        public string BankName { get; set; } = string.Empty;
        public string AccountNo { get; set; } = string.Empty;
        public string BankBranch { get; set; } = string.Empty;
        public string IFSCCode { get; set; } = string.Empty;
    }

    /// <summary>
    /// The student's web login.
    /// </summary>
    public class WebLoginInfoData
    {
        public string LoginName { get; set; } = string.Empty;
        public string LoginPassword { get; set; } = string.Empty;
    }
}
