namespace PrivoLia
{
    /// <summary>
    /// One patient line of an appointment.
    /// </summary>
    public class AppPatientsBodyData
    {
    }
}
