namespace PrivoLia
{
    /// <summary>
    /// One course row of a university master as saved.
    /// The code names none of its members (its screen is not in the first commit).
    /// </summary>
    public class UkraineUniversitiesMasterCoursesDummyData
    {
    }
}
