/*
 * Turns a raw RestSharp reply from the e-invoice or e-way bill endpoints into an APITxnLogArgs
 * record of success or failure. ScanAPIResponse looks for status markers in the body text and
 * pulls error codes out of either of two error shapes. When a code marks the auth token as bad or
 * expired, it calls eInvoiceAPI.GetAuthTokenAsync on the same session, and that method passes its
 * own reply back through ScanAPIResponse. SetAPITxnLogArgs is the shared factory for these
 * records. The contract resolver lets a serializer write null string members as empty strings.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using RestSharp;
using System.Reflection;
using System.Net;
using Newtonsoft.Json.Serialization;

namespace BelteRio.API
{    
    public static class APITools
    {
        /// <summary>
        /// An ErrorDetails entry with this code in a non-e-way-bill error body makes
        /// ScanAPIResponse refresh the auth token.
        /// </summary>
        public const string ERR_CODE_INVALID_AUTH_TOKEN = "1005";
        /// <summary>
        /// Matched as a substring of the errorCodes text decoded from an e-way bill error body; a
        /// match triggers the same token refresh.
        /// </summary>
        public const string EWB_ERR_CODE_TOKEN_EXPIED = "238";
        /// <summary>
        /// Set as ErrCode when the internal refresh succeeded, so a caller can tell this failed
        /// call apart from an ordinary failure: the session now holds a new token.
        /// </summary>
        public const string AUTH_TOKEN_REFRESHED_INTERNALLY = "ARI1005";

        /// <summary>
        /// The checks run in order: HTTP status, empty body, gateway error marker, then status 0 or
        /// 1 in the body. The markers are plain substring tests on the raw text, so the exact
        /// spacing and quoting of the JSON matter.
        /// </summary>
        public static async Task<APITxnLogArgs> ScanAPIResponse(eInvoiceSession eInvSession, string APIAction, IRestResponse response)
        {
            APITxnLogArgs txnLogArgs = new APITxnLogArgs();

            string ErrorCodes = "";
            string ErrorDesc = "";

            int httpResponseStatus = (int)response.StatusCode;
            

            // The record made here is the result only if none of the body checks below replaces
            // it.
            if (response.StatusCode!= HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Accepted)
            {
                txnLogArgs = SetAPITxnLogArgs(APIAction, false, response.StatusDescription ?? response.ErrorMessage, httpResponseStatus.ToString(), "");                
            }

            // An empty body is recorded as a failure and returned at once, since there is no
            // body to scan below.
            if (string.IsNullOrEmpty(response.Content))
            {
                txnLogArgs = SetAPITxnLogArgs(APIAction, false, response.ErrorMessage ?? "Failed to get Response. Check connectivity or API settings.", "", "");
                return txnLogArgs;
            }

            // A gateway-level error reply: its single error code and message are read through
            // RespGSPErr and returned as the one ErrorDetails entry.
            if (response.Content.Contains("\"status_cd\":\"0\""))
            {
                RespGSPErr respGSPErr = JsonConvert.DeserializeObject<RespGSPErr>(response.Content);
                txnLogArgs = SetAPITxnLogArgs(APIAction, false, ErrorDesc, respGSPErr.error.message, "");
                txnLogArgs.ErrorDetails = new List <RespErrDetailsPl >() { new RespErrDetailsPl() { ErrorCode = respGSPErr.error.error_cd, ErrorMessage = respGSPErr.error.message } };
                return txnLogArgs;
            }
            
            

            if (response.Content.Contains("\"Status\":0") || response.Content.Contains("\"status\":\"0\""))
            {
                RespPl resp = new RespPl();

                txnLogArgs.IsSuccess = false;
                bool refreshAuthToken = false;

                txnLogArgs.ErrorDetails = new List<RespErrDetailsPl>();
                // There are two failure shapes. E-invoice replies carry an ErrorDetails list.
                // Replies from a URI containing "ewaybillapi" carry a Base64 error field instead.
                if (!response.ResponseUri.ToString().Contains("ewaybillapi"))
                {
                    resp = JsonConvert.DeserializeObject<RespPl>(response.Content);

                    txnLogArgs.ErrorDetails = resp.ErrorDetails;

                    foreach (var ed in resp.ErrorDetails)
                    {
                        ErrorCodes += ed.ErrorCode + ",";
                        ErrorDesc += ed.ErrorCode + ": " + ed.ErrorMessage + Environment.NewLine;
                        if (ed.ErrorCode == ERR_CODE_INVALID_AUTH_TOKEN)
                        {
                            refreshAuthToken = true;
                        }
                    }
                }
                else
                {
                    var respEWB = JsonConvert.DeserializeObject<EWBRespErrPl>(response.Content);

                    txnLogArgs.ErrorDetails = new List<RespErrDetailsPl>();
                    // The Base64 error decodes to UTF-8 text that is itself JSON. It is kept as
                    // the message and then parsed again for its errorCodes string.
                    txnLogArgs.ErrorDetails.Add(new RespErrDetailsPl() { ErrorMessage = Encoding.UTF8.GetString(Convert.FromBase64String(respEWB.error)) });

                    var tmp = JsonConvert.DeserializeObject<EWBRespErrCode>(txnLogArgs.ErrorDetails[0].ErrorMessage);
                    ErrorCodes = tmp.errorCodes;
                    if (ErrorCodes.Contains(EWB_ERR_CODE_TOKEN_EXPIED))
                    {
                        refreshAuthToken = true;
                    }
                }

                // Drops the trailing comma left by the loop: codes 2150 and 1005 give "2150,1005,"
                // and then "2150,1005".
                if (ErrorCodes.EndsWith(","))
                {
                    ErrorCodes = ErrorCodes.Substring(0, ErrorCodes.Length - 1);
                }
                // SetAPITxnLogArgs builds a new record without details, so the list is held here
                // and put back after the outcome is chosen.
                List<RespErrDetailsPl> errorDetails = txnLogArgs.ErrorDetails;
                TxnRespWithObj<eInvoiceSession> resultRefresh = new TxnRespWithObj<eInvoiceSession>();
                resultRefresh.IsSuccess = false;
                if (refreshAuthToken)
                {
                    resultRefresh = await eInvoiceAPI.GetAuthTokenAsync(eInvSession);
                    if (resultRefresh.IsSuccess)
                    {
                        // The call is still reported as failed; only the error code and the
                        // message change.
                        txnLogArgs = SetAPITxnLogArgs(APIAction, false, "Auth Token Refreshed internally", APITools.AUTH_TOKEN_REFRESHED_INTERNALLY, null);
                    }
                    else
                    {
                        txnLogArgs = SetAPITxnLogArgs(APIAction, false, ErrorDesc + " Internal attempt to RefreshAuthToken failed with error: " + resultRefresh.TxnOutcome, ErrorCodes, "");
                    }
                }
                else
                {
                    txnLogArgs = SetAPITxnLogArgs(APIAction, false, ErrorDesc, ErrorCodes, "");
                }
                txnLogArgs.ErrorDetails = errorDetails;
            }
            else if (response.Content.Contains("\"Status\":1") || response.Content.Contains("\"status\":\"1\""))
            {
                // Replaces any failure that was recorded earlier from a non-OK HTTP status.
                txnLogArgs = new APITxnLogArgs() { IsSuccess = true, ApiAction = APIAction, OutcomeMsg = "Success" };
            }
            
            if (txnLogArgs != null)
            {
                return txnLogArgs;
            }

            return new APITxnLogArgs() { IsSuccess = true, ApiAction = APIAction };
        }

        /// <summary>
        /// Stamps local time with DateTime.Now; ErrorMsg becomes OutcomeMsg and ErrorCode becomes
        /// ErrCode.
        /// </summary>
        public static APITxnLogArgs SetAPITxnLogArgs(string ApiAction, bool isSuccess, string ErrorMsg, string ErrorCode, string ErrInfo)
        {
            return new APITxnLogArgs() { TxnDateTime = DateTime.Now, IsSuccess = isSuccess, ApiAction = ApiAction, OutcomeMsg = ErrorMsg, ErrCode = ErrorCode, ErrInfo = ErrInfo };
        }


        /// <summary>
        /// Serializer settings that write null string members as ""; deserializing is not changed.
        /// </summary>
        public static JsonSerializerSettings jsonSettings = new JsonSerializerSettings { ContractResolver = new SubstituteNullWithEmptyStringContractResolver() };
    }
}

public sealed class SubstituteNullWithEmptyStringContractResolver : DefaultContractResolver
{
    /// <summary>
    /// Only string-typed members get the wrapper, so a null value of any other type is still
    /// written as null.
    /// </summary>
    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        var property = base.CreateProperty(member, memberSerialization);
        if (property.PropertyType == typeof(string))
        {
            property.ValueProvider = new NullToEmptyStringValueProvider(property.ValueProvider);
        }
        return property;
    }

    /// <summary>
    /// Wraps the member's own value provider. Reads map null to "", while writes pass through
    /// unchanged, so a null read from JSON stays null on the object.
    /// </summary>
    private sealed class NullToEmptyStringValueProvider : IValueProvider
    {
        private readonly IValueProvider Provider;

        public NullToEmptyStringValueProvider(IValueProvider provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            Provider = provider;
        }

        public object GetValue(object target)
        {
            return Provider.GetValue(target) ?? "";
        }

        public void SetValue(object target, object value)
        {
            Provider.SetValue(target, value);
        }
    }
}
