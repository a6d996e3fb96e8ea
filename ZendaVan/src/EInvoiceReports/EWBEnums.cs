/*
 * One enum of setting and action names; its BaseURL is 6, not 7 as in EInvoiceEnums.
 */
namespace ZendaVan.EInvoiceReports
{
    public enum EWBEnums { ClientSecret, ClientId, GSPUserId, GSPName, ASPUserId, ASPPassword, BaseURL, EWBGSTIN, EWBUserId, EWBPassword, AppKey, AuthToken, TokenExp, SEK, SaveSettings, SaveLoginDetails, DefaultProduction, DefaultSandBoxSetting, Update, Refresh, GetAuthToken, Status };
}
