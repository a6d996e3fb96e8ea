// Stand-in for TaxProEWB (the e-way bill API client that FensaLia calls), which no registry
// serves: a small working replacement written from 011's calls. It signs in to the e-way bill
// endpoint whose address comes from the session's settings (RSA-encrypted password and AES key),
// then sends the generation request encrypted with the session key and decrypts the reply. The
// e-invoice stand-in server (stubs/EInvoiceServer) answers it on loopback.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace TaxProEWB.API
{
    /// <summary>Where the e-way bill API is and the provider's (ASP) credentials.</summary>
    public class EWBAPISetting
    {
        public string AspUserId { get; set; }
        public string AspPassword { get; set; }
        /// <summary>Address of the e-way bill API; "/auth" and "/ewayapi" are added to it.</summary>
        public string EWBUrl { get; set; }
        /// <summary>File holding the e-way bill system's public key (RSA key XML); a relative name is beside the program.</summary>
        public string PublicKeyFile { get; set; }
    }

    public class EWBAPILoginDetails
    {
        public string EwbGstin { get; set; }
        public string EwbUserID { get; set; }
        public string EwbPassword { get; set; }
        public string EwbAppKey { get; set; }
        public string EwbAuthToken { get; set; }
        public string EwbSEK { get; set; }
        public DateTime EwbTokenExp { get; set; }
    }

    public class EWBSession
    {
        public EWBAPISetting EwbApiSetting { get; set; }
        public EWBAPILoginDetails EwbApiLoginDetails { get; set; }

        /// <summary>Settings and login details come from EWBApiSetting.json and EWBApiLoginDetails.json beside the program when asked.</summary>
        public EWBSession(bool LoadAPISettingsFromConfigFile, bool LoadAPILoginDetailsFromConfigFile)
        {
            EwbApiSetting = LoadAPISettingsFromConfigFile ? Load<EWBAPISetting>("EWBApiSetting.json") : new EWBAPISetting();
            EwbApiLoginDetails = LoadAPILoginDetailsFromConfigFile ? Load<EWBAPILoginDetails>("EWBApiLoginDetails.json") : new EWBAPILoginDetails();
        }

        private static T Load<T>(string fileName) where T : new()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : new T();
        }
    }

    public class TxnRespWithObjAndInfo<T>
    {
        public bool IsSuccess { get; set; }
        public string TxnOutcome { get; set; }
        public T RespObj { get; set; }
        public string Info { get; set; }
    }

    public static class EWBAPI
    {
        private static readonly HttpClient http = new HttpClient();

        public static async Task<TxnRespWithObjAndInfo<EWBSession>> GetAuthTokenAsync(EWBSession EwbSession)
        {
            EWBAPILoginDetails login = EwbSession.EwbApiLoginDetails;
            byte[] appKey = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(appKey);
            string password, appKeyEnc;
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, EwbSession.EwbApiSetting.PublicKeyFile)));
                password = Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(login.EwbPassword ?? ""), false));
                appKeyEnc = Convert.ToBase64String(rsa.Encrypt(appKey, false));
            }
            string body = JsonConvert.SerializeObject(new { action = "ACCESSTOKEN", username = login.EwbUserID, password = password, app_key = appKeyEnc });
            TxnRespWithObjAndInfo<JObject> resp = await SendAsync(EwbSession, "/auth", body);
            if (resp.IsSuccess)
            {
                login.EwbAppKey = Convert.ToBase64String(appKey);
                login.EwbAuthToken = (string)resp.RespObj["authtoken"];
                login.EwbSEK = Convert.ToBase64String(Aes(Convert.FromBase64String((string)resp.RespObj["sek"]), appKey, false));
                login.EwbTokenExp = DateTime.ParseExact((string)resp.RespObj["tokenExpiry"], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            return new TxnRespWithObjAndInfo<EWBSession>() { IsSuccess = resp.IsSuccess, TxnOutcome = resp.TxnOutcome, RespObj = EwbSession };
        }

        /// <summary>Generates an e-way bill from the request JSON (ReqGenEwbPl), signing in first when the token is missing or expired.</summary>
        public static async Task<TxnRespWithObjAndInfo<RespGenEwbPl>> GenEWBAsync(EWBSession EwbSession, string JsonPayload, bool LogJsonFile = false)
        {
            TxnRespWithObjAndInfo<RespGenEwbPl> result = new TxnRespWithObjAndInfo<RespGenEwbPl>();
            EWBAPILoginDetails login = EwbSession.EwbApiLoginDetails;
            if (string.IsNullOrEmpty(login.EwbAuthToken) || login.EwbTokenExp <= DateTime.Now)
            {
                TxnRespWithObjAndInfo<EWBSession> auth = await GetAuthTokenAsync(EwbSession);
                if (!auth.IsSuccess)
                {
                    result.TxnOutcome = auth.TxnOutcome;
                    return result;
                }
            }
            if (LogJsonFile)
            {
                File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GenEWB_Request.json"), JsonPayload);
            }
            byte[] sek = Convert.FromBase64String(login.EwbSEK);
            string data = Convert.ToBase64String(Aes(Encoding.UTF8.GetBytes(JsonPayload), sek, true));
            TxnRespWithObjAndInfo<JObject> resp = await SendAsync(EwbSession, "/ewayapi", JsonConvert.SerializeObject(new { action = "GENEWAYBILL", data = data }));
            result.IsSuccess = resp.IsSuccess;
            result.TxnOutcome = resp.TxnOutcome;
            if (resp.IsSuccess)
            {
                string plain = Encoding.UTF8.GetString(Aes(Convert.FromBase64String((string)resp.RespObj["data"]), sek, false));
                result.RespObj = JsonConvert.DeserializeObject<RespGenEwbPl>(plain);
                result.Info = result.RespObj.alert;
            }
            return result;
        }

        /// <summary>Cancels an e-way bill (ReqCancelEwbPl), signing in first when the token is missing or expired.</summary>
        public static async Task<TxnRespWithObjAndInfo<RespCancelEwbPl>> CancelEWBAsync(EWBSession EwbSession, ReqCancelEwbPl reqCancelEwbPl)
        {
            TxnRespWithObjAndInfo<RespCancelEwbPl> result = new TxnRespWithObjAndInfo<RespCancelEwbPl>();
            EWBAPILoginDetails login = EwbSession.EwbApiLoginDetails;
            if (string.IsNullOrEmpty(login.EwbAuthToken) || login.EwbTokenExp <= DateTime.Now)
            {
                TxnRespWithObjAndInfo<EWBSession> auth = await GetAuthTokenAsync(EwbSession);
                if (!auth.IsSuccess)
                {
                    result.TxnOutcome = auth.TxnOutcome;
                    return result;
                }
            }
            byte[] sek = Convert.FromBase64String(login.EwbSEK);
            string data = Convert.ToBase64String(Aes(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reqCancelEwbPl)), sek, true));
            TxnRespWithObjAndInfo<JObject> resp = await SendAsync(EwbSession, "/ewayapi", JsonConvert.SerializeObject(new { action = "CANEWB", data = data }));
            result.IsSuccess = resp.IsSuccess;
            result.TxnOutcome = resp.TxnOutcome;
            if (resp.IsSuccess)
            {
                string plain = Encoding.UTF8.GetString(Aes(Convert.FromBase64String((string)resp.RespObj["data"]), sek, false));
                result.RespObj = JsonConvert.DeserializeObject<RespCancelEwbPl>(plain);
            }
            return result;
        }

        /// <summary>Posts the body; status "1" is success, status "0" carries Base64 JSON with the error codes.</summary>
        private static async Task<TxnRespWithObjAndInfo<JObject>> SendAsync(EWBSession EwbSession, string resource, string body)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, EwbSession.EwbApiSetting.EWBUrl.TrimEnd('/') + resource);
            request.Headers.Add("aspid", EwbSession.EwbApiSetting.AspUserId ?? "");
            request.Headers.Add("password", EwbSession.EwbApiSetting.AspPassword ?? "");
            request.Headers.Add("Gstin", EwbSession.EwbApiLoginDetails.EwbGstin ?? "");
            request.Headers.Add("username", EwbSession.EwbApiLoginDetails.EwbUserID ?? "");
            if (!string.IsNullOrEmpty(EwbSession.EwbApiLoginDetails.EwbAuthToken)) request.Headers.Add("authtoken", EwbSession.EwbApiLoginDetails.EwbAuthToken);
            request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            try
            {
                HttpResponseMessage response = await http.SendAsync(request);
                JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                if ((string)content["status"] == "1")
                {
                    return new TxnRespWithObjAndInfo<JObject>() { IsSuccess = true, TxnOutcome = "Success", RespObj = content };
                }
                string error = content["error"]?.Type == JTokenType.String
                    ? (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)content["error"])))["errorCodes"]
                    : (string)content["error"]?["message"];
                return new TxnRespWithObjAndInfo<JObject>() { IsSuccess = false, TxnOutcome = "Error codes: " + (error ?? content.ToString(Formatting.None)).TrimEnd(',') };
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is JsonException || ex is FormatException)
            {
                return new TxnRespWithObjAndInfo<JObject>() { IsSuccess = false, TxnOutcome = ex.Message };
            }
        }

        private static byte[] Aes(byte[] data, byte[] key, bool encrypt)
        {
            using (Aes aes = System.Security.Cryptography.Aes.Create())
            {
                aes.Key = key;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                {
                    return t.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }
    }
}
