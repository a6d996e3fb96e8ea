// Stand-in for the GST e-invoice portal (invoice registration) and the e-way bill system, which
// can't be had here: a small working replacement on loopback (HttpListener) for the calls that
// BelteRio.API (026) and the TaxProEWB stand-in make. It checks the provider (ASP) credentials,
// the user's password and the session token, decrypts what the client encrypts (RSA for the
// sign-in, AES-256 session key for the payloads), and answers in the shapes the clients parse.
// The IRN rule is a plausible one of this stand-in, not the portal's: the lowercase hex SHA-256 of
// "supplier GSTIN|financial year (e.g. 2024-25)|document type|document number (upper case)".
// Signed invoices and QR codes are RS256 JWTs made with the server's key pair, whose public half
// the clients use for the sign-in. Error codes are this stand-in's own.
using Jose;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace EInvoiceServer
{
    public class Taxpayer
    {
        public string Gstin { get; set; }
        /// <summary>API user and password; a taxpayer without them can be looked up but not sign in.</summary>
        public string UserName { get; set; }
        public string Password { get; set; }
        public string LegalName { get; set; }
        public string TradeName { get; set; }
        public string AddrLoc { get; set; }
        public int AddrPncd { get; set; }
        public string TxpType { get; set; }
        public string Status { get; set; }
    }

    public class ServerSettings
    {
        public string AspUserId { get; set; }
        public string AspPassword { get; set; }
        public int TokenMinutes { get; set; } = 360;
        public List<Taxpayer> Taxpayers { get; set; } = new List<Taxpayer>();
    }

    public class EInvoiceServer : IDisposable
    {
        private const string DateFmt = "yyyy-MM-dd HH:mm:ss";
        private const string Issuer = "EInvoiceServer stand-in";

        private class Session
        {
            public Taxpayer User;
            public string Token;
            public byte[] Sek;
            public DateTime Expiry;
            public string ClientId;
        }

        private class Invoice
        {
            public string Irn, Gstin, AckDt, SignedInvoice, SignedQRCode, Status, CancelDate;
            public long AckNo;
            public DateTime AckTime;
        }

        private class EwayBill
        {
            public long EwbNo;
            public string Gstin, Irn, DocKey, EwbDt, ValidTill, Status, CancelDate;
        }

        private class ApiError : Exception
        {
            public string Code;
            public ApiError(string code, string message) : base(message) { Code = code; }
        }

        private readonly ServerSettings settings;
        private readonly RSACryptoServiceProvider key = new RSACryptoServiceProvider(2048);
        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, Invoice> invoices = new Dictionary<string, Invoice>();
        private readonly List<EwayBill> ewayBills = new List<EwayBill>();
        private long lastAckNo = 112010000000000;
        private long lastEwbNo = 331000000000;

        public string BaseAddress { get; }
        public string PublicKeyXml => key.ToXmlString(false);

        public EInvoiceServer(ServerSettings settings, int port = 0)
        {
            this.settings = settings;
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseAddress = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseAddress + "/");
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = await listener.GetContextAsync(); }
                    catch { break; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
                }
            });
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Handle(HttpListenerContext ctx)
        {
            string reply;
            try
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                lock (sync)
                {
                    reply = Route(ctx.Request, body);
                }
                ctx.Response.StatusCode = reply == null ? 404 : 200;
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 400;
                reply = JsonConvert.SerializeObject(new { Status = 0, ErrorDetails = new[] { new { ErrorCode = "9999", ErrorMessage = ex.Message } } });
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "");
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private string Route(HttpListenerRequest req, string body)
        {
            string path = req.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            bool ewbSystem = path.Contains("/ewaybillapi/");
            if (req.Headers["aspid"] != settings.AspUserId || req.Headers["password"] != settings.AspPassword)
            {
                return JsonConvert.SerializeObject(new { status_cd = "0", error = new { error_cd = "GSP102", message = "Invalid ASP credentials." } });
            }
            try
            {
                if (path.EndsWith("/verifysignedinvoice")) return VerifySignedInvoice(req, body);
                if (path.EndsWith("/auth")) return ewbSystem ? EwbAuth(req, body) : Auth(req, body);

                Session s = CheckToken(req);
                if (ewbSystem && path.EndsWith("/ewayapi"))
                {
                    JObject env = JObject.Parse(body);
                    JObject data = JObject.Parse(Decrypt((string)env["data"], s.Sek));
                    switch ((string)env["action"])
                    {
                        case "GENEWAYBILL": return EwbOk(GenEwayBill(s, data), s);
                        case "CANEWB": return EwbOk(CancelEwayBill(s, data), s);
                        default: throw new ApiError("100", "Unknown action.");
                    }
                }
                if (req.HttpMethod == "POST")
                {
                    JObject data = JObject.Parse(Decrypt((string)JObject.Parse(body)["Data"], s.Sek));
                    if (path.EndsWith("/invoice")) return GenIrn(s, data);
                    if (path.EndsWith("/invoice/cancel")) return Ok(CancelIrn(s, data), s);
                    if (path.EndsWith("/ewaybill")) return Ok(GenEwbByIrn(s, data), s);
                }
                else
                {
                    string last = req.Url.Segments.Last().Trim('/');
                    if (path.Contains("/invoice/irn/")) return Ok(IrnReply(FindInvoice(s, last)), s);
                    if (path.EndsWith("/invoice/irnbydocdetails"))
                    {
                        string irn = ComputeIrn(s.User.Gstin, req.Headers["DocType"], req.Headers["DocNum"], req.Headers["DocDate"]);
                        return Ok(IrnReply(FindInvoice(s, irn)), s);
                    }
                    if (path.Contains("/master/gstin/") || path.Contains("/master/syncgstin/")) return Ok(GstinDetails(last), s);
                    if (path.Contains("/ewaybill/irn/")) return Ok(EwbByIrn(s, last), s);
                }
                return null;
            }
            catch (ApiError e) when (ewbSystem)
            {
                string err = JsonConvert.SerializeObject(new { errorCodes = e.Code + "," });
                return JsonConvert.SerializeObject(new { status = "0", error = Convert.ToBase64String(Encoding.UTF8.GetBytes(err)) });
            }
            catch (ApiError e)
            {
                return JsonConvert.SerializeObject(new { Status = 0, ErrorDetails = new[] { new { ErrorCode = e.Code, ErrorMessage = e.Message } }, Data = (string)null });
            }
        }

        // ---- sign-in and sessions

        private string Auth(HttpListenerRequest req, string body)
        {
            JToken data = JObject.Parse(body)["Data"];
            JObject authReq;
            string password, appKey;
            if (data.Type == JTokenType.String)
            {
                // Whole request: Base64 of the JSON, encrypted with the public key.
                authReq = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(Encoding.UTF8.GetString(RsaDecrypt((string)data)))));
                password = (string)authReq["Password"];
                appKey = (string)authReq["AppKey"];
            }
            else
            {
                // Only password and key encrypted.
                authReq = (JObject)data;
                password = Encoding.UTF8.GetString(RsaDecrypt((string)authReq["Password"]));
                appKey = Convert.ToBase64String(RsaDecrypt((string)authReq["AppKey"]));
            }
            Session s = SignIn(req.Headers["Gstin"], (string)authReq["UserName"], password, (bool?)authReq["ForceRefreshAccessToken"] ?? false);
            return JsonConvert.SerializeObject(new
            {
                Status = 1,
                Data = new { s.ClientId, s.User.UserName, AuthToken = s.Token, Sek = Encrypt(s.Sek, appKey), TokenExpiry = s.Expiry.ToString(DateFmt, CultureInfo.InvariantCulture) }
            });
        }

        private string EwbAuth(HttpListenerRequest req, string body)
        {
            JObject authReq = JObject.Parse(body);
            string password = Encoding.UTF8.GetString(RsaDecrypt((string)authReq["password"]));
            string appKey = Convert.ToBase64String(RsaDecrypt((string)authReq["app_key"]));
            Session s = SignIn(req.Headers["Gstin"], (string)authReq["username"], password, false);
            return JsonConvert.SerializeObject(new { status = "1", authtoken = s.Token, sek = Encrypt(s.Sek, appKey), tokenExpiry = s.Expiry.ToString(DateFmt, CultureInfo.InvariantCulture) });
        }

        /// <summary>A live token is handed out again unless a new one is asked for.</summary>
        private Session SignIn(string gstin, string userName, string password, bool forceNew)
        {
            Taxpayer user = settings.Taxpayers.FirstOrDefault(t => t.Gstin == gstin && t.UserName != null && t.UserName == userName);
            if (user == null || user.Password != password) throw new ApiError("1001", "Invalid user name or password.");
            Session s = sessions.Values.FirstOrDefault(x => x.User == user && x.Expiry > DateTime.Now);
            if (s == null || forceNew)
            {
                s = new Session() { User = user, Token = RandomHex(16), Sek = RandomBytes(32), Expiry = DateTime.Now.AddMinutes(settings.TokenMinutes), ClientId = "C" + Sha256Hex(user.Gstin + user.UserName).Substring(0, 15) };
                sessions[s.Token] = s;
            }
            return s;
        }

        private Session CheckToken(HttpListenerRequest req)
        {
            string token = req.Headers["AuthToken"];
            if (token == null || !sessions.TryGetValue(token, out Session s) || s.Expiry <= DateTime.Now
                || s.User.Gstin != req.Headers["Gstin"] || (req.Headers["user_name"] != null && s.User.UserName != req.Headers["user_name"]))
            {
                throw new ApiError(req.Url.AbsolutePath.ToLowerInvariant().Contains("/ewaybillapi/") ? "238" : "1005", "Invalid Token.");
            }
            return s;
        }

        // ---- invoice registration

        private string GenIrn(Session s, JObject inv)
        {
            string gstin = (string)inv["SellerDtls"]?["Gstin"];
            if (gstin != s.User.Gstin) throw new ApiError("2200", "Supplier GSTIN does not match the GSTIN of the signed-in user.");
            string typ = (string)inv["DocDtls"]?["Typ"], no = (string)inv["DocDtls"]?["No"], dt = (string)inv["DocDtls"]?["Dt"];
            string irn = ComputeIrn(gstin, typ, no, dt);
            if (invoices.TryGetValue(irn, out Invoice dup))
            {
                return JsonConvert.SerializeObject(new
                {
                    Status = 0,
                    ErrorDetails = new[] { new { ErrorCode = "2150", ErrorMessage = "Duplicate IRN." } },
                    InfoDtls = new[] { new { InfCd = "DUPIRN", Desc = new { dup.AckNo, dup.AckDt, dup.Irn } } }
                });
            }

            DateTime now = DateTime.Now;
            Invoice i = new Invoice() { Irn = irn, Gstin = gstin, AckNo = ++lastAckNo, AckTime = now, AckDt = now.ToString(DateFmt, CultureInfo.InvariantCulture), Status = "ACT" };
            JObject signed = (JObject)inv.DeepClone();
            signed["Irn"] = i.Irn;
            signed["AckNo"] = i.AckNo;
            signed["AckDt"] = i.AckDt;
            JArray items = inv["ItemList"] as JArray ?? new JArray();
            JObject qr = new JObject
            {
                ["SellerGstin"] = gstin,
                ["BuyerGstin"] = inv["BuyerDtls"]?["Gstin"],
                ["DocNo"] = no,
                ["DocTyp"] = typ,
                ["DocDt"] = dt,
                ["TotInvVal"] = inv["ValDtls"]?["TotInvVal"],
                ["ItemCnt"] = items.Count,
                ["MainHsnCode"] = items.Count > 0 ? items[0]["HsnCd"] : null,
                ["Irn"] = i.Irn,
                ["IrnDt"] = i.AckDt
            };
            i.SignedInvoice = Sign(signed);
            i.SignedQRCode = Sign(qr);
            invoices[irn] = i;
            return Ok(IrnReply(i), s);
        }

        /// <summary>IRN of a document; the financial year runs from April to March.</summary>
        private static string ComputeIrn(string gstin, string docType, string docNo, string docDate)
        {
            if (!new[] { "INV", "CRN", "DBN" }.Contains(docType) || string.IsNullOrWhiteSpace(docNo) || docNo.Length > 16
                || !DateTime.TryParseExact(docDate, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) || d > DateTime.Today)
            {
                throw new ApiError("2201", "Invalid document type, number or date.");
            }
            int fyStart = d.Month >= 4 ? d.Year : d.Year - 1;
            string fy = fyStart + "-" + ((fyStart + 1) % 100).ToString("00");
            return Sha256Hex(gstin + "|" + fy + "|" + docType + "|" + docNo.Trim().ToUpperInvariant());
        }

        private Invoice FindInvoice(Session s, string irn)
        {
            if (!invoices.TryGetValue(irn ?? "", out Invoice i) || i.Gstin != s.User.Gstin) throw new ApiError("2210", "IRN not found for this GSTIN.");
            return i;
        }

        private object IrnReply(Invoice i)
        {
            return new { i.AckNo, i.AckDt, i.Irn, i.SignedInvoice, i.SignedQRCode, i.Status };
        }

        /// <summary>Cancellation within 24 hours of registration, for reasons 1 to 4.</summary>
        private object CancelIrn(Session s, JObject req)
        {
            Invoice i = FindInvoice(s, (string)req["Irn"]);
            if (i.Status == "CNL") throw new ApiError("2220", "IRN is already cancelled.");
            if (!new[] { "1", "2", "3", "4" }.Contains((string)req["CnlRsn"])) throw new ApiError("2240", "Invalid cancellation reason.");
            if (DateTime.Now - i.AckTime > TimeSpan.FromHours(24)) throw new ApiError("2230", "IRN can be cancelled only within 24 hours.");
            if (ewayBills.Any(e => e.Irn == i.Irn && e.Status == "ACT")) throw new ApiError("2231", "Cancel the active e-way bill of this IRN first.");
            i.Status = "CNL";
            i.CancelDate = DateTime.Now.ToString(DateFmt, CultureInfo.InvariantCulture);
            return new { i.Irn, i.CancelDate };
        }

        private object GstinDetails(string gstin)
        {
            Taxpayer t = settings.Taxpayers.FirstOrDefault(x => x.Gstin == (gstin ?? "").ToUpperInvariant());
            if (t == null) throw new ApiError("3001", "Requested data is not available.");
            return new { t.Gstin, t.TradeName, t.LegalName, t.AddrLoc, StateCode = int.Parse(t.Gstin.Substring(0, 2)), t.AddrPncd, t.TxpType, t.Status };
        }

        // ---- e-way bills

        private object GenEwbByIrn(Session s, JObject req)
        {
            Invoice i = FindInvoice(s, (string)req["Irn"]);
            if (i.Status != "ACT") throw new ApiError("4000", "IRN is cancelled.");
            if (ewayBills.Any(e => e.Irn == i.Irn && e.Status == "ACT")) throw new ApiError("4001", "E-way bill is already generated for this IRN.");
            EwayBill ewb = NewEwayBill(s, (int?)req["Distance"] ?? 0);
            ewb.Irn = i.Irn;
            return new { ewb.EwbNo, ewb.EwbDt, EwbValidTill = ewb.ValidTill };
        }

        private object EwbByIrn(Session s, string irn)
        {
            Invoice i = FindInvoice(s, irn);
            EwayBill ewb = ewayBills.LastOrDefault(e => e.Irn == i.Irn);
            if (ewb == null) throw new ApiError("4003", "No e-way bill for this IRN.");
            return new { i.Irn, ewb.EwbNo, ewb.EwbDt, EwbValidTill = ewb.ValidTill, ewb.Status, GenGstin = ewb.Gstin };
        }

        private object GenEwayBill(Session s, JObject req)
        {
            string from = (string)req["fromGstin"], to = (string)req["toGstin"];
            if (from != s.User.Gstin && to != s.User.Gstin) throw new ApiError("210", "Neither consignor nor consignee is the signed-in GSTIN.");
            if (string.IsNullOrWhiteSpace((string)req["docNo"]) || !(req["itemList"] is JArray items) || items.Count == 0) throw new ApiError("100", "Document number and items are required.");
            string docKey = s.User.Gstin + "|" + req["docType"] + "|" + ((string)req["docNo"]).ToUpperInvariant();
            if (ewayBills.Any(e => e.DocKey == docKey && e.Status == "ACT")) throw new ApiError("604", "E-way bill is already generated for this document.");
            int.TryParse((string)req["transDistance"], out int distance);
            EwayBill ewb = NewEwayBill(s, distance);
            ewb.DocKey = docKey;
            return new { ewayBillNo = ewb.EwbNo.ToString(), ewayBillDate = ewb.EwbDt, validUpto = ewb.ValidTill, alert = "" };
        }

        /// <summary>One day of validity for every 200 km or part of it, to the end of the last day.</summary>
        private EwayBill NewEwayBill(Session s, int distance)
        {
            if (distance < 1 || distance > 4000) throw new ApiError("4002", "Distance must be between 1 and 4000 km.");
            DateTime now = DateTime.Now;
            EwayBill ewb = new EwayBill()
            {
                EwbNo = ++lastEwbNo,
                Gstin = s.User.Gstin,
                EwbDt = now.ToString(DateFmt, CultureInfo.InvariantCulture),
                ValidTill = now.Date.AddDays((distance + 199) / 200).AddSeconds(-1).ToString(DateFmt, CultureInfo.InvariantCulture),
                Status = "ACT"
            };
            ewayBills.Add(ewb);
            return ewb;
        }

        private object CancelEwayBill(Session s, JObject req)
        {
            long no = (long?)req["ewbNo"] ?? 0;
            EwayBill ewb = ewayBills.FirstOrDefault(e => e.EwbNo == no && e.Gstin == s.User.Gstin);
            if (ewb == null) throw new ApiError("325", "E-way bill not found.");
            if (ewb.Status != "ACT") throw new ApiError("312", "E-way bill is already cancelled.");
            ewb.Status = "CNL";
            ewb.CancelDate = DateTime.Now.ToString(DateFmt, CultureInfo.InvariantCulture);
            return new { ewayBillNo = ewb.EwbNo.ToString(), cancelDate = ewb.CancelDate };
        }

        // ---- signed invoice check

        private string VerifySignedInvoice(HttpListenerRequest req, string body)
        {
            string jwt = (string)JObject.Parse(body)["SignedInvoice"];
            try
            {
                JObject payload = JObject.Parse(JWT.Decode(jwt, key, JwsAlgorithm.RS256));
                string irn = (string)JObject.Parse((string)payload["data"])["Irn"];
                bool known = invoices.ContainsKey(irn ?? "");
                return JsonConvert.SerializeObject(new { IsVerified = known, Message = known ? "Signature verified." : "The signed invoice names an unknown IRN." });
            }
            catch (Exception ex) when (ex is IntegrityException || ex is ArgumentException || ex is JoseException || ex is JsonException || ex is FormatException)
            {
                return JsonConvert.SerializeObject(new { IsVerified = false, Message = "Signature not valid: " + ex.Message });
            }
        }

        // ---- replies and crypto

        private static string Ok(object data, Session s)
        {
            return JsonConvert.SerializeObject(new { Status = 1, Data = Encrypt(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data)), s.Sek), ErrorDetails = (object)null, InfoDtls = (object)null });
        }

        private static string EwbOk(object data, Session s)
        {
            return JsonConvert.SerializeObject(new { status = "1", data = Encrypt(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data)), s.Sek) });
        }

        private string Sign(JObject data)
        {
            return JWT.Encode(JsonConvert.SerializeObject(new { data = data.ToString(Formatting.None), iss = Issuer }), key, JwsAlgorithm.RS256);
        }

        private byte[] RsaDecrypt(string base64)
        {
            return key.Decrypt(Convert.FromBase64String(base64), false);
        }

        private static Aes Aes256(byte[] k)
        {
            Aes aes = Aes.Create();
            aes.Key = k;
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }

        private static string Encrypt(byte[] data, string keyBase64)
        {
            return Encrypt(data, Convert.FromBase64String(keyBase64));
        }

        private static string Encrypt(byte[] data, byte[] k)
        {
            using (ICryptoTransform t = Aes256(k).CreateEncryptor()) return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
        }

        private static string Decrypt(string base64, byte[] k)
        {
            byte[] c = Convert.FromBase64String(base64);
            using (ICryptoTransform t = Aes256(k).CreateDecryptor()) return Encoding.UTF8.GetString(t.TransformFinalBlock(c, 0, c.Length));
        }

        private static byte[] RandomBytes(int n)
        {
            byte[] b = new byte[n];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(b);
            return b;
        }

        private static string RandomHex(int n)
        {
            return BitConverter.ToString(RandomBytes(n)).Replace("-", "").ToLowerInvariant();
        }

        private static string Sha256Hex(string s)
        {
            using (SHA256 sha = SHA256.Create()) return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "").ToLowerInvariant();
        }
    }
}
