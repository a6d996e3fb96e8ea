using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace BelteRio.API
{
    /// <summary>
    /// The calls that eInvoiceAPI makes once signed in: the payload goes out encrypted with the
    /// session key, the reply is classified by APITools.ScanAPIResponse, and a successful reply's
    /// Data comes back decrypted as JSON text in RespObj.
    /// </summary>
    public static class SharedAPI
    {
        public static Task<TxnRespWithObj<string>> PostAPIAsync(eInvoiceSession eInvSession, string APIAction, object Payload, bool LogJsonFile = false)
        {
            return PostAPIAsync(eInvSession, APIAction, JsonConvert.SerializeObject(Payload, APITools.jsonSettings), LogJsonFile);
        }

        public static Task<TxnRespWithObj<string>> PostAPIAsync(eInvoiceSession eInvSession, string APIAction, string JsonPayload, bool LogJsonFile = false)
        {
            return CallAPIAsync(eInvSession, APIAction, Url(eInvSession.eInvApiSetting.BaseUrl, APIAction), Method.POST, JsonPayload, null, null, LogJsonFile);
        }

        /// <summary>Posts to the e-way bill system, where the body names the action beside the data.</summary>
        public static Task<TxnRespWithObj<string>> PostAPIWithActionAsync(eInvoiceSession eInvSession, string APIAction, object Payload, string action, bool LogJsonFile = false)
        {
            return CallAPIAsync(eInvSession, APIAction, Url(eInvSession.eInvApiSetting.EwbUrl, APIAction), Method.POST, JsonConvert.SerializeObject(Payload, APITools.jsonSettings), action, null, LogJsonFile);
        }

        public static Task<TxnRespWithObj<string>> GetApiAsync(eInvoiceSession eInvSession, string apiResource, string APIAction, Dictionary<string, string> additionalReqHeader)
        {
            return CallAPIAsync(eInvSession, APIAction, Url(eInvSession.eInvApiSetting.BaseUrl, apiResource), Method.GET, null, null, additionalReqHeader, false);
        }

        private static string Url(string baseUrl, string resource)
        {
            return (baseUrl ?? "").TrimEnd('/') + "/" + resource.TrimStart('/');
        }

        private static async Task<TxnRespWithObj<string>> CallAPIAsync(eInvoiceSession eInvSession, string APIAction, string url, Method method, string json, string action, Dictionary<string, string> additionalReqHeader, bool LogJsonFile)
        {
            TxnRespWithObj<string> result = new TxnRespWithObj<string>();
            APITxnLogArgs logArgs;

            TxnResp start = await eInvSession.StartAPITxn(false);
            if (!start.IsSuccess)
            {
                logArgs = APITools.SetAPITxnLogArgs(APIAction, false, start.TxnOutcome, "", "");
            }
            else
            {
                string sek = eInvSession.eInvApiLoginDetails.Sek;
                RestRequest request = new RestRequest(method);
                eInvSession.AddApiHeaders(request, false);
                if (additionalReqHeader != null)
                {
                    foreach (KeyValuePair<string, string> h in additionalReqHeader)
                    {
                        request.AddHeader(h.Key, h.Value ?? "");
                    }
                }
                if (json != null)
                {
                    if (LogJsonFile)
                    {
                        File.WriteAllText(Shared.ConfigFilePath(APIAction.Trim('/').Replace('/', '_') + "_Request.json"), json);
                    }
                    string data = TPCrypto.AesEncrypt(Encoding.UTF8.GetBytes(json), sek);
                    object body = action == null ? (object)new ReqPl() { Data = data } : new { action = action, data = data };
                    request.AddParameter("application/json", JsonConvert.SerializeObject(body), ParameterType.RequestBody);
                }

                IRestResponse response = await new RestClient(url).ExecuteTaskAsync(request);
                logArgs = await APITools.ScanAPIResponse(eInvSession, APIAction, response);
                try
                {
                    // Info details (such as those of an already registered invoice) come with
                    // either outcome.
                    RespPl resp = JsonConvert.DeserializeObject<RespPl>(response.Content);
                    result.InfoDetails = resp?.InfoDtls;
                    if (logArgs.IsSuccess)
                    {
                        result.RespObj = Encoding.UTF8.GetString(Convert.FromBase64String(TPCrypto.AesDecryptBase64(resp.Data, sek)));
                    }
                }
                catch (Exception ex) when (logArgs.IsSuccess)
                {
                    logArgs.IsSuccess = false;
                    logArgs.OutcomeMsg = "Error while decrypting or decoding received data. " + ex.Message;
                }
                catch (JsonException)
                {
                }
            }

            eInvSession.LogAPITxn(logArgs);
            result.IsSuccess = logArgs.IsSuccess;
            result.TxnOutcome = logArgs.IsSuccess ? logArgs.OutcomeMsg : logArgs.ErrCode + " " + logArgs.OutcomeMsg;
            result.ErrorDetails = logArgs.ErrorDetails;
            return result;
        }
    }
}
