namespace PrivoLia
{
    /// <summary>
    /// One family member line of an employee master. It has no members: the employee screen only
    /// makes one per element of the saved list.
    /// </summary>
    public class EmployeeFamilyInfoData
    {
    }
}
