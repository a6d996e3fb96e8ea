namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// A report row's Select value: the header check box ticks every row (Yes) or clears it (No).
    /// </summary>
    public enum Check
    {
        No = 0,
        Yes = 1
    }
}
