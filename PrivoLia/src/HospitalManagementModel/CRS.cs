namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// The header's CRS value of a medicines return (stored as MRVNoId); Return is the value with
    /// which reserved quantities count (1, as the code compares CRS with 1).
    /// </summary>
    public enum CRS
    {
        Return = 1
    }
}
