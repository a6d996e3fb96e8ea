namespace RalbeFen.EducationManagement.Transactions
{
    /// <summary>
    /// A row of the education look-ups the fee collection screens read (the student's admissions
    /// and the student's fee history), filled by attribute name from what the database returns;
    /// written from its callers, with the members they name.
    /// </summary>
    public class EducationManagementData
    {
        public string AcademicYear { get; set; } = string.Empty;
        public string Student { get; set; } = string.Empty;
        public string StClass { get; set; }
        public string Section { get; set; }
    }
}
