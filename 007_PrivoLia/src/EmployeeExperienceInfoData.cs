namespace PrivoLia
{
    /// <summary>
    /// One previous employment line of an employee master. The first commit names no member of it: the employee
    /// screen only makes one per element of the saved list.
    /// </summary>
    public class EmployeeExperienceInfoData
    {
    }
}
