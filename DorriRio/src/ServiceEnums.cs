namespace DorriRio
{
    /// <summary>
    /// Procedures of the central licence database that the web service runs by name.
    /// </summary>
    public enum SPName
    {
        USP_LicenseIssueHelper,
        USP_LicenseReIssueHelper,
        USP_LicenseUpgradationHelper,
        USP_GSTUpgradationHelper,
        USP_UserReports,
        USP_FI_CreateFIProcedures,
        USP_CheckSubReleaseUpdate
    }

    /// <summary>
    /// Requests that those procedures tell apart; sent by name.
    /// </summary>
    public enum TransType
    {
        GetServerDate,
        GetClientData,
        GetClientDetails,
        GetActivatedClientDetails,
        GetLicenseStatus,
        VerifyClientDetails,
        InsertClientDetails,
        UpdateClientDetails,
        StatusUpdateClientDetails,
        ReIssueValidate,
        ValidSystem,
        SaveUserReport,
        UserReportInsertAndUpdate,
        CreateProcedures,
        GetCloudCredentials
    }

    /// <summary>
    /// Status of a licence row (dbo.SecurityAuthorization.Status): 1 is authorized; 9 marks a
    /// row that no longer holds.
    /// </summary>
    public enum Status
    {
        Pending = 0,
        Authorized = 1
    }
}
