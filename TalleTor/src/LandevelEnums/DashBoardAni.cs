namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Kinds of master that a product combo box looks up; numbered from 1.
    /// </summary>
    public enum DashBoardAni
    {
        ProductMaster = 1
    }
}
