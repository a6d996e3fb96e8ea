namespace PrivoLia
{
    /// <summary>
    /// One course row of a university master as saved.
    /// </summary>
    public class UkraineUniversitiesMasterCoursesDummyData
    {
    }
}
