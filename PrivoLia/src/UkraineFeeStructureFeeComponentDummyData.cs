namespace PrivoLia
{
    /// <summary>
    /// One fee component row of a fee structure as saved.
    /// </summary>
    public class UkraineFeeStructureFeeComponentDummyData
    {
    }
}
