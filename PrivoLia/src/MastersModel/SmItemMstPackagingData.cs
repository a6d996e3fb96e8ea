namespace PrivoLia.MastersModel
{
    /// <summary>
    /// One packaging row of a product master.
    /// </summary>
    public class SmItemMstPackagingData
    {
    }
}
