namespace RalbeFen
{
    /// <summary>
    /// The hospital report menu items that HosMgmtReportHelper lays out; the values are the ones
    /// its cases give.
    /// </summary>
    public enum MnuItmId
    {
        Appointments = 5501,
        InvestigationRegistration = 5561
    }
}
