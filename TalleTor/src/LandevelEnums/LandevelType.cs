namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Kind of check passed to KOTViewModel.CheckPendingsExecuted, which sets off the bill value
    /// for 3.
    /// </summary>
    public enum LandevelType
    {
        BillSettlement = 3
    }
}
