namespace PrivoLia
{
    // The grid rows of the teachers master (TeachersMaster), written from the members it and its
    // view use.

    /// <summary>
    /// A row of a teacher's qualifications.
    /// </summary>
    public class TeachersMasterQualificationData
    {
        public string Qualification { get; set; } = string.Empty;
        public string Institute { get; set; } = string.Empty;
        public string University { get; set; } = string.Empty;
        public CommonMstData AcademicYear { get; set; } = new CommonMstData();
        public decimal Marks { get; set; }
    }

    /// <summary>
    /// A row of a teacher's work experience (years).
    /// </summary>
    public class TeachersMasterExperienceData
    {
        public string WorkedAt { get; set; } = string.Empty;
        public string Designation { get; set; } = string.Empty;
        public decimal Experience { get; set; }
    }
}
