namespace PrivoLia
{
    /// <summary>
    /// One fee component row of a fee structure as saved.
    /// The code names none of its members (its screen is not in the first commit).
    /// </summary>
    public class UkraineFeeStructureFeeComponentDummyData
    {
    }
}
