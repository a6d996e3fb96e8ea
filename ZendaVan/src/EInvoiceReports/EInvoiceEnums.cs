/*
 * Two enums of setting, login and action names, numbered from zero by position: ClientSecret is 0,
 * Status 24 and CompanyName 28, and the cancel enum restarts at VoucherNo 0.
 */
namespace ZendaVan.EInvoiceReports
{
    public enum EInvoiceEnums { ClientSecret, ClientId, GSPUserId, GSPName, ASPUserId, ASPPassword, AuthURL, BaseURL, EWBURL, CancelEWBURL, GSTIN, UserName, Password, AppKey, AuthToken, TokenExp, SEK, SaveSettings, SaveLoginDetails, DefaultProduction, DefaultSandBoxSetting, Update, Refresh, GetAuthToken, Status,
        AuthorizedKey,
        Save,
        MachineId,
        CompanyName
    };
    public enum EInvoiceCancelReportEnums { VoucherNo, AckNo, AckDate, IRN, Status, Cancel }
}
