namespace PrivoLia
{
    /// <summary>
    /// One row of the dynamic payroll report; the view model fills its properties from the
    /// attributes of the same name.
    /// </summary>
    public class DynamicPayrollData
    {
    }
}
