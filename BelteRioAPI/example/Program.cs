// Example: starts the e-invoice stand-in server (stubs/EInvoiceServer) on loopback with its
// settings file, writes its public key to the file that the key setting names, signs in and
// registers one invoice through eInvoiceAPI, and prints the IRN.
using BelteRio.API;
using EInvoiceServer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using Server = EInvoiceServer.EInvoiceServer;

namespace EInvoiceExample
{
    public static class Program
    {
        public static int Main()
        {
            ServerSettings settings = JsonConvert.DeserializeObject<ServerSettings>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server-settings.json")));
            Taxpayer user = settings.Taxpayers[0];
            using (Server server = new Server(settings))
            {
                TPCrypto.SandboxPublicKeyFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EInvPublicKey.xml");
                File.WriteAllText(TPCrypto.SandboxPublicKeyFile, server.PublicKeyXml);
                server.Start();

                eInvoiceSession session = new eInvoiceSession(false, false);
                session.eInvApiSetting = new eInvoiceApiSetting()
                {
                    GSPName = "Local sandbox",
                    AspUserId = settings.AspUserId,
                    AspPassword = settings.AspPassword,
                    AuthUrl = server.BaseAddress + "/eivital/v1.04",
                    BaseUrl = server.BaseAddress + "/eicore/v1.03",
                    EwbUrl = server.BaseAddress + "/ewaybillapi/v1.03"
                };
                session.eInvApiLoginDetails = new eInvoiceApiLoginDetails() { GSTIN = user.Gstin, UserName = user.UserName, Password = user.Password };

                TxnRespWithObj<eInvoiceSession> auth = eInvoiceAPI.GetAuthTokenAsync(session).Result;
                Console.WriteLine("Auth: " + (auth.IsSuccess ? "token " + session.eInvApiLoginDetails.AuthToken + ", valid till " + session.eInvApiLoginDetails.E_InvoiceTokenExp : auth.TxnOutcome));
                if (!auth.IsSuccess) return 1;

                ReqPlGenIRN invoice = new ReqPlGenIRN()
                {
                    Version = "1.1",
                    TranDtls = new ReqPlGenIRN.TranDetails() { TaxSch = "GST", SupTyp = "B2B" },
                    DocDtls = new ReqPlGenIRN.DocDetails() { Typ = "INV", No = "EX/" + DateTime.Now.ToString("HHmmss"), Dt = DateTime.Today.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) },
                    SellerDtls = new ReqPlGenIRN.SellerDetails() { Gstin = user.Gstin, LglNm = user.LegalName, Addr1 = "1 MG Road", Loc = user.AddrLoc, Pin = user.AddrPncd, Stcd = user.Gstin.Substring(0, 2) },
                    BuyerDtls = new ReqPlGenIRN.BuyerDetails() { Gstin = settings.Taxpayers[1].Gstin, LglNm = settings.Taxpayers[1].LegalName, Pos = "27", Addr1 = "2 Marine Drive", Loc = "Mumbai", Pin = 400001, Stcd = "27" },
                    ItemList = new List<ReqPlGenIRN.ItemDetails>()
                    {
                        new ReqPlGenIRN.ItemDetails() { SlNo = "1", PrdDesc = "Rice", IsServc = "N", HsnCd = "1006", Qty = 10, Unit = "KGS", UnitPrice = 50, TotAmt = 500, AssAmt = 500, GstRt = 5, IgstAmt = 25, TotItemVal = 525 }
                    },
                    ValDtls = new ReqPlGenIRN.ValueDetails() { AssVal = 500, IgstVal = 25, TotInvVal = 525 }
                };
                TxnRespWithObj<RespPlGenIRN> gen = eInvoiceAPI.GenIRNAsync(session, invoice).Result;
                Console.WriteLine(gen.IsSuccess
                    ? "IRN " + gen.RespObj.Irn + ", ack " + gen.RespObj.AckNo + " of " + gen.RespObj.AckDt + ", document " + gen.RespObj.ExtractedSignedInvoiceData.DocDtls.No
                    : "IRN failed: " + gen.TxnOutcome);
                return gen.IsSuccess ? 0 : 1;
            }
        }
    }
}
