/*
 * Calls the e-invoice service for auth tokens, invoice registration numbers (IRN), cancellations,
 * GSTIN lookups and e-way bills, and wraps each outcome in a TxnRespWithObj. Most methods hand the
 * request to SharedAPI.PostAPIAsync, PostAPIWithActionAsync or GetApiAsync, which return the reply
 * body as a string. They then deserialize it into a typed payload and turn a parse exception into
 * a failed result instead of throwing. GetAuthTokenAsync builds and encrypts its own login request
 * and writes the returned token, expiry and decrypted Sek into the shared eInvoiceSession that
 * later calls receive. ParseIrnResp unpacks the signed invoice and QR code JWTs and draws the QR
 * image, while VerifySignedInvoice posts to a separate endpoint directly.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using ZXing;
using ZXing.QrCode;

namespace BelteRio.API
{
    public static class eInvoiceAPI
    {
        /// <summary>
        /// Returns the session itself as RespObj. A null session fails at once and is not logged;
        /// the other paths reach LogAPITxn at the end. ForceRefreshAccessToken is sent to the
        /// server inside the login request.
        /// </summary>
        public async static Task<TxnRespWithObj<eInvoiceSession>> GetAuthTokenAsync(eInvoiceSession eInvSession, bool ForceRefreshAccessToken = false)
        {
            bool isSuccess = false;
            AuthReqPl reqToken = new AuthReqPl();

            if (eInvSession == null)
            {
                return new TxnRespWithObj<eInvoiceSession>() { IsSuccess = false, TxnOutcome = "Error: E_InvoiceSession Not Valid. Please create Credentials for E_Invoice User." };
            }
            APITxnLogArgs logArgs;
            
            // If StartAPITxn fails, no request is sent and its outcome becomes the logged message.
            TxnResp resultStartAPITxnE_Invoice = await eInvSession.StartAPITxn(true);
            if (!(isSuccess = resultStartAPITxnE_Invoice.IsSuccess))
            {
                logArgs = APITools.SetAPITxnLogArgs("Auth", isSuccess, resultStartAPITxnE_Invoice.TxnOutcome, "", "");
            }
            else
            {
                bool isProduction;
                
                // The base URL is lowercased before "/auth" is added, so a base ending in V1.04
                // still matches the lowercase version checks below.
                string AuthUrl = eInvSession.eInvApiSetting.AuthUrl.ToLower() + "/auth";
                RestClient client = new RestClient(AuthUrl);
                // A GSP name containing "sandbox" in any case passes isProduction false to
                // TPCrypto.EncryptUsingPubKey; every other name passes true.
                if (eInvSession.eInvApiSetting.GSPName.ToLower().Contains("sandbox"))
                {
                    isProduction = false;
                }
                else
                {
                    isProduction = true;
                }

                var request = new RestRequest(Method.POST);

                eInvSession.AddApiHeaders(request, true);

                reqToken.UserName = eInvSession.eInvApiLoginDetails.UserName;
                reqToken.ForceRefreshAccessToken = ForceRefreshAccessToken;

                // A new AES key is made on every call and stored Base64 in the login details
                // before the request goes out. The Sek in the reply is decrypted later with that
                // stored AppKey.
                byte[] key = TPCrypto.GenAesKey();
                eInvSession.eInvApiLoginDetails.AppKey = Convert.ToBase64String(key);

                // The request shape depends on the version in the URL. For v1.04, the whole
                // request, key and plain password included, is serialized to JSON and
                // Base64-encoded; the bytes of that Base64 text are then encrypted as one block
                // sent in Data. For v1.03, only the key and the password are encrypted, each on
                // its own. A URL with neither version gets no body.
                if (AuthUrl.Contains("v1.04"))
                {
                    reqToken.AppKey = Convert.ToBase64String(key);
                    reqToken.Password = eInvSession.eInvApiLoginDetails.Password;

                    string jsonStr = JsonConvert.SerializeObject(reqToken);
                    var jsonStrB64 = Convert.ToBase64String(UTF8Encoding.UTF8.GetBytes(jsonStr));
                    var jsonStrBytes = UTF8Encoding.UTF8.GetBytes(jsonStrB64);
                    var data = TPCrypto.EncryptUsingPubKey(jsonStrBytes, isProduction);
                    ReqPl req = new ReqPl() { Data = data};
                    request.AddBody(req);
                }
                else if (AuthUrl.Contains("v1.03"))
                {
                    reqToken.AppKey = TPCrypto.EncryptUsingPubKey(key, isProduction);
                    reqToken.Password = TPCrypto.EncryptUsingPubKey(UTF8Encoding.UTF8.GetBytes(eInvSession.eInvApiLoginDetails.Password), isProduction);
                    request.AddBody(new { Data = reqToken});
                }
                
                // ScanAPIResponse may itself call this method to refresh the token when the reply
                // carries a token error code.
                var response = await client.ExecuteTaskAsync(request);
                
                logArgs = await APITools.ScanAPIResponse(eInvSession, "Auth", response);
                if (isSuccess = logArgs.IsSuccess)
                {
                    try
                    {
                        RespAuthPl respAuth = new RespAuthPl();
                        respAuth = JsonConvert.DeserializeObject<RespAuthPl>(response.Content);
                        // Compared before the session fields are overwritten, so the message shows
                        // the expiry stored from the earlier login.
                        if (respAuth.Data.AuthToken == eInvSession.eInvApiLoginDetails.AuthToken)
                        {
                            logArgs.OutcomeMsg = "Validity of previous Auth Token is not expired. It will expire on :" + eInvSession.eInvApiLoginDetails.E_InvoiceTokenExp;
                        }
                        
                        // The expiry must match yyyy-MM-dd HH:mm:ss exactly, and any other form
                        // throws into the catch below. Fields are assigned in order, so those set
                        // before a throw keep their new values.
                        eInvSession.eInvApiLoginDetails.E_InvoiceTokenExp = DateTime.ParseExact(respAuth.Data.TokenExpiry, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                        eInvSession.eInvApiLoginDetails.AuthToken = respAuth.Data.AuthToken;
                        // Sek arrives encrypted with the AppKey generated above and is stored
                        // decrypted.
                        eInvSession.eInvApiLoginDetails.Sek = TPCrypto.AesDecryptBase64(respAuth.Data.Sek, eInvSession.eInvApiLoginDetails.AppKey);
                        eInvSession.eInvApiSetting.client_id = respAuth.Data.ClientId;
                        eInvSession.eInvApiLoginDetails.UserName = respAuth.Data.UserName;
                     

                        // Login details are written to E_InvoiceApiLoginDetails.json only when
                        // LoadAPILoginDetailsFromConfigFile is set.
                        if (eInvSession.LoadAPILoginDetailsFromConfigFile)
                        {
                            Shared.SaveAPILoginDetails(eInvSession.eInvApiLoginDetails, "E_InvoiceApiLoginDetails.json");
                        }
                        // Called after every token field is updated, so the session is notified
                        // only once the new login is complete.
                        eInvSession.AuthTokenRefreshed();
                        // The fresh record drops any error code from the scan but keeps its
                        // outcome message, which may hold the unexpired-token note.
                        logArgs = APITools.SetAPITxnLogArgs("Auth", isSuccess, logArgs.OutcomeMsg, "", "");

                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading, parsing or decrypting the reply turns the
                        // whole call into a failure carrying the exception text.
                        isSuccess = false;
                        logArgs.OutcomeMsg = "Error while decrypting or decoding received data. " + ex.Message;
                    }
                }
            }

            eInvSession.LogAPITxn(logArgs);
            // TxnOutcome joins ErrCode and OutcomeMsg with a space, so an empty code leaves a
            // leading space.
            return new TxnRespWithObj<eInvoiceSession>() { IsSuccess = isSuccess, TxnOutcome = logArgs.ErrCode + " " + logArgs.OutcomeMsg, RespObj = eInvSession };
        }

        /// <summary>
        /// Posts a typed invoice request under the action "Invoice". On success the body goes
        /// through ParseIrnResp. If that throws, IsSuccess is false and the plainly deserialized
        /// payload is returned without the JWT-derived fields. On failure, RespObj is an empty
        /// RespPlGenIRN and the post's error and info details are passed on; the success path does
        /// not copy them.
        /// </summary>
        public async static Task<TxnRespWithObj<RespPlGenIRN>> GenIRNAsync(eInvoiceSession eInvSession, ReqPlGenIRN InvGen, int QrCodeSize = 0, bool LogJsonFile = false)
        {
            bool isSuccess = false;
            string outcomeMsg = "Errors in EInvoice Generation.";
            RespPlGenIRN respPlGenIRN = null;
            TxnRespWithObj<RespPlGenIRN> result = null;
            string APIAction = "Invoice";

            // SharedAPI returns the body as a string in RespObj, and its TxnOutcome replaces the
            // default message whether or not the post succeeded.
            TxnRespWithObj<string> response = await SharedAPI.PostAPIAsync(eInvSession, APIAction, InvGen, LogJsonFile);

            outcomeMsg = response.TxnOutcome;

            if (isSuccess = response.IsSuccess)
            {
                result = new TxnRespWithObj<RespPlGenIRN>();
                try
                {
                    respPlGenIRN = new RespPlGenIRN();
                    respPlGenIRN = ParseIrnResp(response.RespObj, QrCodeSize);
                    result.RespObj = respPlGenIRN;
                    result.IsSuccess = isSuccess;
                    result.TxnOutcome = outcomeMsg;
                }
                catch (Exception ex)
                {
                    result.TxnOutcome = "Error while parsing Irn Responce" + ex.Message;
                    result.IsSuccess = false;
                    respPlGenIRN = JsonConvert.DeserializeObject<RespPlGenIRN>(response.RespObj);
                    result.RespObj = respPlGenIRN;
                }
            }
            else
            {
                result = new TxnRespWithObj<RespPlGenIRN>();
                respPlGenIRN = new RespPlGenIRN();
                result.IsSuccess = false;
                result.TxnOutcome = outcomeMsg;
                result.RespObj = respPlGenIRN;
                result.ErrorDetails = response.ErrorDetails;
                result.InfoDetails = response.InfoDetails;
            }

            return result;
        }

        /// <summary>
        /// Same flow for a payload that is already JSON text. This overload has no LogJsonFile flag
        /// and copies ErrorDetails and InfoDetails on every path.
        /// </summary>
        public async static Task<TxnRespWithObj<RespPlGenIRN>> GenIRNAsync(eInvoiceSession eInvSession, string JsonPayload, int QrCodeSize = 0)
        {
            bool isSuccess = false;
            string outcomeMsg = "Errors in EWB Generation.";
            TxnRespWithObj<RespPlGenIRN> result = null;
            string APIAction = "Invoice";

            TxnRespWithObj<string> response = await SharedAPI.PostAPIAsync(eInvSession, APIAction, JsonPayload);

            outcomeMsg = response.TxnOutcome;


            if (isSuccess = response.IsSuccess)
            {
                result = new TxnRespWithObj<RespPlGenIRN>();
                try
                {
                    result.RespObj = ParseIrnResp(response.RespObj, QrCodeSize);
                    result.IsSuccess = isSuccess;
                    result.InfoDetails = response.InfoDetails;
                    result.ErrorDetails = response.ErrorDetails;
                    result.TxnOutcome = outcomeMsg;
                }
                catch (Exception ex)
                {
                    result.TxnOutcome = "Error while parsing Irn Responce" + ex.Message;
                    result.IsSuccess = false;
                    result.InfoDetails = response.InfoDetails;
                    result.ErrorDetails = response.ErrorDetails;
                    result.RespObj = JsonConvert.DeserializeObject<RespPlGenIRN>(response.RespObj);
                }
            }
            else
            {
                result = new TxnRespWithObj<RespPlGenIRN>();
                result.IsSuccess = false;
                result.TxnOutcome = outcomeMsg;
                result.RespObj = new RespPlGenIRN();
                result.ErrorDetails = response.ErrorDetails;
                result.InfoDetails = response.InfoDetails;
            }

            return result;
        }

        /// <summary>
        /// Deserializes the IRN reply, then reads the payload section of each signed JWT. Each
        /// payload holds an iss field and a data field that is itself a JSON string, so data is
        /// deserialized a second time into the invoice or QR code type. Exceptions propagate to the
        /// caller, which reports them as a parse failure.
        /// </summary>
        public static RespPlGenIRN ParseIrnResp(string RespContent, int QrCodeSiz)
        {
            RespPlGenIRN respPlGenIRN = JsonConvert.DeserializeObject<RespPlGenIRN>(RespContent);
           
            var jwtpayLoadInv = Jose.JWT.Payload(respPlGenIRN.SignedInvoice);

            ExtractedRespGenIRN irnResp = new ExtractedRespGenIRN();
            irnResp = JsonConvert.DeserializeObject<ExtractedRespGenIRN>(jwtpayLoadInv);
            respPlGenIRN.ExtractedSignedInvoiceData = JsonConvert.DeserializeObject<RespGenIRNInvData>(irnResp.data);
            // Only the invoice token's issuer is kept; the QR token's iss is read but not stored.
            respPlGenIRN.JwtIssuer = irnResp.iss;
            string jwtpayLoadQrCode = Jose.JWT.Payload(respPlGenIRN.SignedQRCode);
            irnResp = JsonConvert.DeserializeObject<ExtractedRespGenIRN>(jwtpayLoadQrCode);
            respPlGenIRN.ExtractedSignedQrCode = JsonConvert.DeserializeObject<RespGenIRNQrCodeData>(irnResp.data);


            // Width and height are in pixels. With the callers' default size of 0, ZXing draws the
            // code at the smallest size its module grid allows. DisableECI keeps an ECI segment
            // out of the symbol while the text is still encoded as UTF-8.
            QrCodeEncodingOptions options = new QrCodeEncodingOptions
            {
                DisableECI = true,
                CharacterSet = "UTF-8",
                Width = QrCodeSiz,
                Height = QrCodeSiz
            };
            var writer = new BarcodeWriter();
            writer.Options = options;
            writer.Format = BarcodeFormat.QR_CODE;
            // The image encodes the full signed QR JWT string, not the decoded data, and is copied
            // into a new Bitmap.
            respPlGenIRN.QrCodeImage = new System.Drawing.Bitmap(writer.Write(respPlGenIRN.SignedQRCode));

            return respPlGenIRN;
        }

        /// <summary>
        /// Posts to the action "/Invoice/Cancel". A parse failure leaves TxnOutcome empty. A failed
        /// post returns only the outcome message, without the error and info details that the other
        /// methods pass on.
        /// </summary>
        public async static Task<TxnRespWithObj<RespPlCancelIRN>> CancelIRNIRNAsync(eInvoiceSession eInvSession, ReqPlCancelIRN reqPlCancelIRN, bool LogJsonFile = false)
        {
            bool isSuccess = false;
            string outcomeMsg = "Errors in EInvoice Cancelation.";
            RespPlCancelIRN respPlCancelIRN = new RespPlCancelIRN();
            TxnRespWithObj<RespPlCancelIRN> result = null;

            string APIAction = "/Invoice/Cancel";
            

            TxnRespWithObj<string> response = await SharedAPI.PostAPIAsync(eInvSession, APIAction, reqPlCancelIRN, LogJsonFile);

            outcomeMsg = response.TxnOutcome;

            if (isSuccess = response.IsSuccess)
            {
                result = new TxnRespWithObj<RespPlCancelIRN>();
                try
                {
                    respPlCancelIRN = JsonConvert.DeserializeObject<RespPlCancelIRN>(response.RespObj);
                    result.RespObj = respPlCancelIRN;
                    result.IsSuccess = isSuccess;
                    result.TxnOutcome = outcomeMsg;
                }
                catch
                {
                    result.TxnOutcome = "";
                    result.IsSuccess = false;
                }
            }
            else
            {
                result = new TxnRespWithObj<RespPlCancelIRN>();
                respPlCancelIRN = new RespPlCancelIRN();
                result.IsSuccess = false;
                result.TxnOutcome = outcomeMsg;
                result.RespObj = respPlCancelIRN;
            }

            return result;
        }

        /// <summary>
        /// Fetches an e-invoice by IRN with a GET on "/Invoice/irn/" plus the IRN as given, logged
        /// under "irn". It unpacks the reply through ParseIrnResp, with the same fallback on a
        /// parse error as GenIRNAsync. On failure, IsSuccess, the outcome and the details come
        /// straight from the GET.
        /// </summary>
        public async static Task<TxnRespWithObj<RespPlGenIRN>> GetEInvDetailsAsync(eInvoiceSession eInvSession, string IRN, int QrCodeSize = 0)
        {
            bool isSuccess = false;
            string outcomeMsg = "";
            string APIAction = "irn";
            RespPlGenIRN respPlGenIRN = null;
            
            TxnRespWithObj<RespPlGenIRN> result = null;
            TxnRespWithObj<string> response = await SharedAPI.GetApiAsync(eInvSession, "/Invoice/irn/" + IRN, APIAction, null);
            
            outcomeMsg = response.TxnOutcome;

            if (isSuccess = response.IsSuccess)
            {
                result = new TxnRespWithObj<RespPlGenIRN>();
                try
                {
                    respPlGenIRN = new RespPlGenIRN();
                    respPlGenIRN = ParseIrnResp(response.RespObj, QrCodeSize);

                    result.RespObj = respPlGenIRN;
                    result.IsSuccess = isSuccess;
                    result.TxnOutcome = outcomeMsg;
                }
                catch (Exception ex)
                {
                    result.TxnOutcome = "Error while parsing Irn Responce" + ex.Message;
                    result.IsSuccess = false;
                    respPlGenIRN = JsonConvert.DeserializeObject<RespPlGenIRN>(response.RespObj);
                    result.RespObj = respPlGenIRN;
                }
            }
            else
            {
                result = new TxnRespWithObj<RespPlGenIRN>();
                result.IsSuccess = response.IsSuccess;
                result.RespObj = new RespPlGenIRN();
                result.TxnOutcome = response.TxnOutcome;
                result.ErrorDetails = response.ErrorDetails;
                result.InfoDetails = response.InfoDetails;
            }

            return result;
        }

        /// <summary>
        /// Looks up a GSTIN with a GET on "/Master/gstin/". RespObj stays null when the GET fails
        /// or the body cannot be deserialized, and only the outcome message says why; no error
        /// details are copied.
        /// </summary>
        public async static Task<TxnRespWithObj<RespPlGetGSTIN>> GetGSTINDetailsAsync(eInvoiceSession eInvSession, string GSTIN)
        {
            bool isSuccess = false;
            string outcomeMsg = "";
            string APIAction = "GetGSTINDetails";            
            RespPlGetGSTIN respPlGetGSTIN = null;

            string apiResource = "/Master/gstin/" + GSTIN;
            TxnRespWithObj<string> response = await SharedAPI.GetApiAsync(eInvSession, apiResource, APIAction, null);

            outcomeMsg = response.TxnOutcome;

            if (isSuccess = response.IsSuccess)
            {                
                try
                {
                    respPlGetGSTIN = JsonConvert.DeserializeObject<RespPlGetGSTIN>(response.RespObj);
                }
                catch
                {
                    outcomeMsg = "Erroe while decoading or decrypting data";
                    isSuccess = false;
                }
            }
            return new TxnRespWithObj<RespPlGetGSTIN>() { IsSuccess = isSuccess, TxnOutcome = outcomeMsg, RespObj = respPlGetGSTIN };
        }

        /// <summary>
        /// Same pattern as GetGSTINDetailsAsync, for the e-way bill linked to an IRN, read from
        /// "/EwayBill/IRN/".
        /// </summary>
        public async static Task<TxnRespWithObj<RespGetEWBByIRN>> GetEWBByIRNAsync(eInvoiceSession eInvSession, string IRN_No)
        {
            bool isSuccess = false;
            string outcomeMsg = "";
            string APIAction = "GetEWBByIRN";
            RespGetEWBByIRN respPlGetEWB = null;

            string apiResource = "/EwayBill/IRN/" + IRN_No;
            TxnRespWithObj<string> response = await SharedAPI.GetApiAsync(eInvSession, apiResource, APIAction, null);

            outcomeMsg = response.TxnOutcome;

            if (isSuccess = response.IsSuccess)
            {
                try
                {
                    respPlGetEWB = JsonConvert.DeserializeObject<RespGetEWBByIRN>(response.RespObj);
                }
                catch
                {
                    outcomeMsg = "Erroe while decoading or decrypting data";
                    isSuccess = false;
                }
            }
            return new TxnRespWithObj<RespGetEWBByIRN>() { IsSuccess = isSuccess, TxnOutcome = outcomeMsg, RespObj = respPlGetEWB };
        }

        /// <summary>
        /// Same pattern again on "/Master/syncgstin/", returning the same RespPlGetGSTIN shape as
        /// the plain lookup.
        /// </summary>
        public async static Task<TxnRespWithObj<RespPlGetGSTIN>> SyncGSTINAsync(eInvoiceSession eInvSession, string GSTIN)
        {
            bool isSuccess = false;
            string outcomeMsg = "";
            string APIAction = "SyncGSTIN";
            RespPlGetGSTIN respPlSyncGSTIN = null;

            string apiResource = "/Master/syncgstin/" + GSTIN;
            TxnRespWithObj<string> response = await SharedAPI.GetApiAsync(eInvSession, apiResource, APIAction, null);

            outcomeMsg = response.TxnOutcome;

            if (isSuccess = response.IsSuccess)
            {
                try
                {
                    respPlSyncGSTIN = JsonConvert.DeserializeObject<RespPlGetGSTIN>(response.RespObj);
                }
                catch
                {
                    outcomeMsg = "Erroe while decoading or decrypting data";
                    isSuccess = false;
                }
            }
            return new TxnRespWithObj<RespPlGetGSTIN>() { IsSuccess = isSuccess, TxnOutcome = outcomeMsg, RespObj = respPlSyncGSTIN };
        }

        /// <summary>
        /// Posts the e-way bill request under the action "ewaybill". A parse failure reports the
        /// exception text and leaves RespObj unset.
        /// </summary>
        public async static Task<TxnRespWithObj<RespPlGenEwbByIRN>> GenEwbByIRNAsync(eInvoiceSession eInvSession, ReqPlGenEwbByIRN reqPlGenEwbByIRN, bool LogJsonFile = false)
        {
            bool isSuccess = false;
            string outcomeMsg = "Errors in generation the e-waybill using Invoice Registration Number (IRN).";
            RespPlGenEwbByIRN respPlGenEwbByIRN = null;
            TxnRespWithObj<RespPlGenEwbByIRN> result = null;

            string APIAction = "ewaybill";

            TxnRespWithObj<string> response = await SharedAPI.PostAPIAsync(eInvSession, APIAction, reqPlGenEwbByIRN, LogJsonFile);

            outcomeMsg = response.TxnOutcome;

            if (isSuccess = response.IsSuccess)
            {
                result = new TxnRespWithObj<RespPlGenEwbByIRN>();
                try
                {
                    respPlGenEwbByIRN = JsonConvert.DeserializeObject<RespPlGenEwbByIRN>(response.RespObj);
                    result.RespObj = respPlGenEwbByIRN;
                    result.IsSuccess = isSuccess;
                    result.TxnOutcome = outcomeMsg;
                }
                catch (Exception ex)
                {
                    result.TxnOutcome = ex.Message;
                    result.IsSuccess = false;
                }
            }
            else
            {
                result = new TxnRespWithObj<RespPlGenEwbByIRN>();
                respPlGenEwbByIRN = new RespPlGenEwbByIRN();
                result.IsSuccess = false;
                result.TxnOutcome = outcomeMsg;
                result.RespObj = respPlGenEwbByIRN;
                result.ErrorDetails = response.ErrorDetails;
                result.InfoDetails = response.InfoDetails;
            }

            return result;
        }

        /// <summary>
        /// Uses PostAPIWithActionAsync, which also takes the caller's action string, under the API
        /// action "ewayapi". Otherwise it follows the same flow as GenEwbByIRNAsync.
        /// </summary>
        public async static Task<TxnRespWithObj<RespPlCancelEWB>> CancelEWBAsync(eInvoiceSession eInvSession, ReqPlCancelEWB reqPlCancelEWB, string action, bool LogJsonFile = false)
        {
            bool isSuccess = false;
            string outcomeMsg = "Errors in cancel EWB";
            RespPlCancelEWB respPlCancelEWB = null;
            TxnRespWithObj<RespPlCancelEWB> result = null;

            string APIAction = "ewayapi";

            TxnRespWithObj<string> response = await SharedAPI.PostAPIWithActionAsync(eInvSession, APIAction, reqPlCancelEWB, action, LogJsonFile);

            outcomeMsg = response.TxnOutcome;

            if (isSuccess = response.IsSuccess)
            {
                result = new TxnRespWithObj<RespPlCancelEWB>();
                try
                {
                    respPlCancelEWB = new RespPlCancelEWB();
                    respPlCancelEWB = JsonConvert.DeserializeObject<RespPlCancelEWB>(response.RespObj);
                    result.RespObj = respPlCancelEWB;
                    result.IsSuccess = isSuccess;
                    result.TxnOutcome = outcomeMsg;
                }
                catch (Exception ex)
                {
                    result.TxnOutcome = ex.Message;
                    result.IsSuccess = false;
                }
            }
            else
            {
                result = new TxnRespWithObj<RespPlCancelEWB>();
                respPlCancelEWB = new RespPlCancelEWB();
                result.IsSuccess = false;
                result.TxnOutcome = outcomeMsg;
                result.RespObj = respPlCancelEWB;
                result.ErrorDetails = response.ErrorDetails;
                result.InfoDetails = response.InfoDetails;
            }

            return result;
        }

        /// <summary>
        /// Takes the ASP credentials from the session settings and the GSTIN from the login
        /// details.
        /// </summary>
        public async static Task<TxnRespWithObj<VerifyRespPl>> VerifySignedInvoice(eInvoiceSession eInvSession, RespPlGenIRN respPlGenIRN)
        {
            return await VerifySignedInvoice(eInvSession.eInvApiSetting.AspUserId, eInvSession.eInvApiSetting.AspPassword, eInvSession.eInvApiLoginDetails.GSTIN, respPlGenIRN);
        }

        /// <summary>
        /// Posts the whole RespPlGenIRN to GspApiBaseUrl plus "/VerifySignedInvoice", with the ASP
        /// id, password and GSTIN as headers. It bypasses SharedAPI and ScanAPIResponse, so nothing
        /// is logged and no token is used or refreshed. IsSuccess is true whenever the request and
        /// the deserialization do not throw, whatever the HTTP status.
        /// </summary>
        public async static Task<TxnRespWithObj<VerifyRespPl>> VerifySignedInvoice(string aspid, string password, string gstin, RespPlGenIRN respPlOfGenIRN)
        {
            TxnRespWithObj<VerifyRespPl> result = null;
            bool isSuccess = false;
            VerifyRespPl respPl = null;

            var client = new RestClient(eInvoiceSession.GspApiBaseUrl+ "/VerifySignedInvoice");
            var request = new RestRequest(Method.POST);


            request.AddHeader("Gstin", gstin);
            request.AddHeader("aspid", aspid);
            request.AddHeader("password", password);

            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            request.RequestFormat = DataFormat.Json;

            request.AddBody(respPlOfGenIRN);

            try
            {
                IRestResponse response = await client.ExecuteTaskAsync(request);

                respPl = JsonConvert.DeserializeObject<VerifyRespPl>(response.Content);
                result = new TxnRespWithObj<VerifyRespPl>();
                result.RespObj = respPl;
                result.IsSuccess = true;
                result.TxnOutcome = "";
            }
            catch (Exception ex)
            {
                result = new TxnRespWithObj<VerifyRespPl>();
                result.IsSuccess = isSuccess;
                result.TxnOutcome = ex.Message;
            }
            return result;
        }

        public async static Task<TxnRespWithObj<RespPlGenIRN>> GetIRNDetailsByDocDetailsAsync(eInvoiceSession eInvSession, string DocType, string DocNum, string DocDate, int QrCodeSize = 0)
        {
            bool isSuccess = false;
            string outcomeMsg = "";
            string APIAction = "IRNByDocDetails";            
            TxnRespWithObj<RespPlGenIRN> result = null;
            RespPlGenIRN respPlGenIRN = null;


            // Document type, number and date go to GetApiAsync as extra request headers rather
            // than in the resource path.
            Dictionary<string, string> additinonalReqHeader = new Dictionary<string, string>() { {"DocType", DocType }, { "DocNum", DocNum }, { "DocDate", DocDate } };


            string apiResource = "/Invoice/irnbydocdetails";

            TxnRespWithObj<string> response = await SharedAPI.GetApiAsync(eInvSession, apiResource, APIAction, additinonalReqHeader);



            outcomeMsg = response.TxnOutcome;

            if (isSuccess = response.IsSuccess)
            {
                result = new TxnRespWithObj<RespPlGenIRN>();
                try
                {
                    respPlGenIRN = ParseIrnResp(response.RespObj, QrCodeSize);

                    result.RespObj = respPlGenIRN;
                    result.IsSuccess = isSuccess;
                    result.TxnOutcome = outcomeMsg;
                }
                catch (Exception ex)
                {
                    // Unlike the other IRN lookups, a parse error here returns the exception text
                    // with RespObj left unset, rather than a plainly deserialized payload.
                    result.TxnOutcome = ex.Message;
                    result.IsSuccess = false;
                }
            }
            else
            {
                result = new TxnRespWithObj<RespPlGenIRN>();
                respPlGenIRN = new RespPlGenIRN();
                result.IsSuccess = false;
                result.TxnOutcome = outcomeMsg;
                result.RespObj = respPlGenIRN;
                result.ErrorDetails = response.ErrorDetails;
                result.InfoDetails = response.InfoDetails;
            }

            return result;
        }
    }
}
