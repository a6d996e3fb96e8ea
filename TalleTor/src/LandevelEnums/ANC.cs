namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// A master's group kind, compared with its GroupId. The code names one member, numbered
    /// from 1.
    /// </summary>
    public enum ANC
    {
        DPG = 1
    }
}
