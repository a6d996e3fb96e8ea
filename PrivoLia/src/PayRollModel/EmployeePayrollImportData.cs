namespace PrivoLia
{
    /// <summary>
    /// One employee row of the payroll import sheet: the name, group and code, and the personal,
    /// statutory, joining, bank and labour card columns as the sheet gives them (text). Written
    /// from its callers.
    /// </summary>
    public class EmployeePayrollImportData
    {
        public CommonMstData BaseData { get; set; } = new CommonMstData();
        public CommonMstData Group { get; set; } = new CommonMstData();
        public string Code { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;

        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public CommonMstData Gender { get; set; } = new CommonMstData();
        public string MartialStatus { get; set; } = string.Empty;
        public string Nationality { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string BloodGroup { get; set; } = string.Empty;
        public string DOB { get; set; } = string.Empty;
        public string PlaceOfBirth { get; set; } = string.Empty;
        public string ResidentialStatus { get; set; } = string.Empty;
        public string MobileNo { get; set; } = string.Empty;
        public string Spouse { get; set; } = string.Empty;
        public string FatherName { get; set; } = string.Empty;
        public CommonMstData EmployeeType { get; set; } = new CommonMstData();

        public string PANNo { get; set; } = string.Empty;
        public string PFNumber { get; set; } = string.Empty;
        public string PFJoinDate { get; set; } = string.Empty;
        public string FamilyPFNo { get; set; } = string.Empty;
        public string UAN { get; set; } = string.Empty;
        public string NoneedPF { get; set; } = string.Empty;
        public string NoneedESI { get; set; } = string.Empty;
        public string ESIDetails { get; set; } = string.Empty;
        public string ESIName { get; set; } = string.Empty;
        public string ESINo { get; set; } = string.Empty;
        public string ESIJoiningDate { get; set; } = string.Empty;
        public string MarriageDate { get; set; } = string.Empty;

        public CommonMstData Department { get; set; } = new CommonMstData();
        public CommonMstData Designation { get; set; } = new CommonMstData();
        public string Status { get; set; } = string.Empty;
        public string JoinedOn { get; set; } = string.Empty;
        public string ConfirmationDate { get; set; } = string.Empty;
        public string NoticePeriod { get; set; } = string.Empty;
        public string ProbationPeriod { get; set; } = string.Empty;

        public string AccountNo { get; set; } = string.Empty;
        public string AccountName { get; set; } = string.Empty;
        public string BankName { get; set; } = string.Empty;
        public string BankBranch { get; set; } = string.Empty;
        public string IFSCCode { get; set; } = string.Empty;
        public string MICRCode { get; set; } = string.Empty;
        public string BranchDetails { get; set; } = string.Empty;

        public string Category { get; set; } = string.Empty;
        public string Periodicity { get; set; } = string.Empty;
        public string LWFJoinDate { get; set; } = string.Empty;
        public string Payment { get; set; } = string.Empty;
        public string OtherDetails { get; set; } = string.Empty;
    }
}
