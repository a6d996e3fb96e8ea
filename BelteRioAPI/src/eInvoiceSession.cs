using RestSharp;
using System;
using System.Configuration;
using System.IO;
using System.Threading.Tasks;

namespace BelteRio.API
{
    /// <summary>Where the e-invoice API is and the credentials of the service provider (ASP).</summary>
    public class eInvoiceApiSetting
    {
        /// <summary>Name of the provider; a name containing "sandbox" selects the sandbox public key.</summary>
        public string GSPName { get; set; }
        public string AspUserId { get; set; }
        public string AspPassword { get; set; }
        /// <summary>Given by the portal at sign-in.</summary>
        public string client_id { get; set; }
        /// <summary>Sign-in address; its version (v1.03 or v1.04) selects the sign-in payload.</summary>
        public string AuthUrl { get; set; }
        /// <summary>Address of the invoice, master and e-way-bill-by-IRN resources.</summary>
        public string BaseUrl { get; set; }
        /// <summary>Address of the e-way bill system ("ewayapi" actions).</summary>
        public string EwbUrl { get; set; }
    }

    /// <summary>The taxpayer's API user and what the sign-in gives: token, session key and expiry.</summary>
    public class eInvoiceApiLoginDetails
    {
        public string GSTIN { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>Base64 AES key made for the last sign-in.</summary>
        public string AppKey { get; set; }
        public string AuthToken { get; set; }
        /// <summary>Base64 session key that encrypts the payloads.</summary>
        public string Sek { get; set; }
        public DateTime E_InvoiceTokenExp { get; set; }
    }

    public class eInvoiceSession
    {
        public const string API_SETTING_FILE = "E_InvoiceApiSetting.json";
        public const string API_LOGIN_DETAILS_FILE = "E_InvoiceApiLoginDetails.json";

        /// <summary>Base address of the provider's own services (signed invoice check); setting GspApiBaseUrl.</summary>
        public static string GspApiBaseUrl { get; set; } = ConfigurationManager.AppSettings["GspApiBaseUrl"];

        public eInvoiceApiSetting eInvApiSetting { get; set; }
        public eInvoiceApiLoginDetails eInvApiLoginDetails { get; set; }
        public bool LoadAPISettingsFromConfigFile { get; private set; }
        public bool LoadAPILoginDetailsFromConfigFile { get; private set; }

        /// <summary>Raised after a sign-in stored a new token on the session.</summary>
        public event EventHandler AuthTokenRefreshedEvent;

        /// <summary>
        /// Settings and login details come from their JSON files beside the program when asked,
        /// else the caller fills them in.
        /// </summary>
        public eInvoiceSession(bool LoadAPISettingsFromConfigFile, bool LoadAPILoginDetailsFromConfigFile)
        {
            this.LoadAPISettingsFromConfigFile = LoadAPISettingsFromConfigFile;
            this.LoadAPILoginDetailsFromConfigFile = LoadAPILoginDetailsFromConfigFile;
            eInvApiSetting = LoadAPISettingsFromConfigFile ? Shared.LoadAPIDetails<eInvoiceApiSetting>(API_SETTING_FILE) : new eInvoiceApiSetting();
            eInvApiLoginDetails = LoadAPILoginDetailsFromConfigFile ? Shared.LoadAPIDetails<eInvoiceApiLoginDetails>(API_LOGIN_DETAILS_FILE) : new eInvoiceApiLoginDetails();
        }

        /// <summary>
        /// Checks that the settings needed for a call are there. For a call other than sign-in, a
        /// missing or expired token is renewed first.
        /// </summary>
        public async Task<TxnResp> StartAPITxn(bool isAuthRequest)
        {
            if (string.IsNullOrEmpty(eInvApiSetting.AuthUrl) || string.IsNullOrEmpty(eInvApiSetting.GSPName)
                || string.IsNullOrEmpty(eInvApiLoginDetails.GSTIN) || string.IsNullOrEmpty(eInvApiLoginDetails.UserName) || string.IsNullOrEmpty(eInvApiLoginDetails.Password))
            {
                return new TxnResp() { IsSuccess = false, TxnOutcome = "E-Invoice API settings or login details are missing." };
            }
            if (!isAuthRequest && (string.IsNullOrEmpty(eInvApiLoginDetails.AuthToken) || eInvApiLoginDetails.E_InvoiceTokenExp <= DateTime.Now))
            {
                TxnRespWithObj<eInvoiceSession> auth = await eInvoiceAPI.GetAuthTokenAsync(this);
                return new TxnResp() { IsSuccess = auth.IsSuccess, TxnOutcome = auth.TxnOutcome };
            }
            return new TxnResp() { IsSuccess = true, TxnOutcome = "" };
        }

        /// <summary>Provider and user headers; the token and client id once signed in.</summary>
        public void AddApiHeaders(RestRequest request, bool isAuthRequest)
        {
            request.AddHeader("aspid", eInvApiSetting.AspUserId ?? "");
            request.AddHeader("password", eInvApiSetting.AspPassword ?? "");
            request.AddHeader("Gstin", eInvApiLoginDetails.GSTIN ?? "");
            request.AddHeader("user_name", eInvApiLoginDetails.UserName ?? "");
            if (!isAuthRequest)
            {
                request.AddHeader("client_id", eInvApiSetting.client_id ?? "");
                request.AddHeader("AuthToken", eInvApiLoginDetails.AuthToken ?? "");
            }
            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            request.RequestFormat = DataFormat.Json;
        }

        public void AuthTokenRefreshed()
        {
            AuthTokenRefreshedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Appends the transaction to the API log file beside the program.</summary>
        public void LogAPITxn(APITxnLogArgs args)
        {
            File.AppendAllText(Shared.ConfigFilePath("E_InvoiceApiTxnLog.txt"),
                string.Join("\t", (args.TxnDateTime == default(DateTime) ? DateTime.Now : args.TxnDateTime).ToString("yyyy-MM-dd HH:mm:ss"),
                    args.ApiAction, args.IsSuccess ? "Success" : "Failed", args.ErrCode, (args.OutcomeMsg ?? "").Replace(Environment.NewLine, " ")) + Environment.NewLine);
        }
    }
}
