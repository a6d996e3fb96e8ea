namespace PrivoLia.MastersModel
{
    /// <summary>
    /// One packaging row of a product master.
    /// The code names none of its members (its screen is not in the first commit).
    /// </summary>
    public class SmItemMstPackagingData
    {
    }
}
