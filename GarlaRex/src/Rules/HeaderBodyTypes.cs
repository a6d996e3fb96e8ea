namespace GarlaRex.Rules
{
    /// <summary>
    /// The design number a header group (HFD) is built with: the plain header, not the DevExpress
    /// design (1), as every other screen design passes 0.
    /// </summary>
    public enum header
    {
        Address = 0,
    }

    /// <summary>
    /// The design number an item grid (BFD) is built with: the plain grid, not the DevExpress grid
    /// (1), as every other screen design passes 0.
    /// </summary>
    public enum body
    {
        Type1 = 0,
    }
}
