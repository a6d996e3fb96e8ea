using BelteRio.API;
using EInvoiceServer;
using System;
using System.Collections.Generic;
using System.IO;
using Server = EInvoiceServer.EInvoiceServer;

namespace Tests.BelteRioAPI
{
    /// <summary>One server for every test class that uses it: the key file and base URL settings are static.</summary>
    [Xunit.CollectionDefinition("EInvoiceServer")]
    public class EInvoiceServerCollection : Xunit.ICollectionFixture<EInvoiceServerFixture> { }

    /// <summary>The e-invoice stand-in server on loopback, and sessions that point at it.</summary>
    public sealed class EInvoiceServerFixture : IDisposable
    {
        public const string Gstin = "29AAACL1234F1Z5";
        public const string BuyerGstin = "27AAACB5678K1Z3";
        private static int docSeq;

        public Server Server { get; }
        private readonly string keyFile = Path.Combine(Path.GetTempPath(), "einv-pubkey-" + Guid.NewGuid().ToString("N") + ".xml");

        public EInvoiceServerFixture()
        {
            Server = new Server(new ServerSettings()
            {
                AspUserId = "asp-test",
                AspPassword = "asp-secret",
                Taxpayers = new List<Taxpayer>()
                {
                    new Taxpayer() { Gstin = Gstin, UserName = "api_user", Password = "api_pass", LegalName = "Local Traders Pvt Ltd", TradeName = "Local Traders", AddrLoc = "Bengaluru", AddrPncd = 560001, TxpType = "REG", Status = "ACT" },
                    new Taxpayer() { Gstin = BuyerGstin, LegalName = "Buyer Stores Ltd", TradeName = "Buyer Stores", AddrLoc = "Mumbai", AddrPncd = 400001, TxpType = "REG", Status = "ACT" }
                }
            });
            File.WriteAllText(keyFile, Server.PublicKeyXml);
            TPCrypto.SandboxPublicKeyFile = keyFile;
            eInvoiceSession.GspApiBaseUrl = Server.BaseAddress;
            Server.Start();
        }

        public eInvoiceSession NewSession()
        {
            eInvoiceSession session = new eInvoiceSession(false, false);
            session.eInvApiSetting = new eInvoiceApiSetting()
            {
                GSPName = "Local sandbox",
                AspUserId = "asp-test",
                AspPassword = "asp-secret",
                AuthUrl = Server.BaseAddress + "/eivital/v1.04",
                BaseUrl = Server.BaseAddress + "/eicore/v1.03",
                EwbUrl = Server.BaseAddress + "/ewaybillapi/v1.03"
            };
            session.eInvApiLoginDetails = new eInvoiceApiLoginDetails() { GSTIN = Gstin, UserName = "api_user", Password = "api_pass" };
            return session;
        }

        public static string Today => DateTime.Today.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>A one-line tax invoice with a number no other test uses.</summary>
        public static ReqPlGenIRN NewInvoice()
        {
            return new ReqPlGenIRN()
            {
                Version = "1.1",
                TranDtls = new ReqPlGenIRN.TranDetails() { TaxSch = "GST", SupTyp = "B2B" },
                DocDtls = new ReqPlGenIRN.DocDetails() { Typ = "INV", No = "T/" + System.Threading.Interlocked.Increment(ref docSeq) + "/" + DateTime.Now.ToString("HHmmss"), Dt = Today },
                SellerDtls = new ReqPlGenIRN.SellerDetails() { Gstin = Gstin, LglNm = "Local Traders Pvt Ltd", Addr1 = "1 MG Road", Loc = "Bengaluru", Pin = 560001, Stcd = "29" },
                BuyerDtls = new ReqPlGenIRN.BuyerDetails() { Gstin = BuyerGstin, LglNm = "Buyer Stores Ltd", Pos = "27", Addr1 = "2 Marine Drive", Loc = "Mumbai", Pin = 400001, Stcd = "27" },
                ItemList = new List<ReqPlGenIRN.ItemDetails>()
                {
                    new ReqPlGenIRN.ItemDetails() { SlNo = "1", PrdDesc = "Rice", IsServc = "N", HsnCd = "1006", Qty = 10, Unit = "KGS", UnitPrice = 50, TotAmt = 500, AssAmt = 500, GstRt = 5, IgstAmt = 25, TotItemVal = 525 }
                },
                ValDtls = new ReqPlGenIRN.ValueDetails() { AssVal = 500, IgstVal = 25, TotInvVal = 525 }
            };
        }

        public void Dispose()
        {
            Server.Dispose();
            File.Delete(keyFile);
        }
    }
}
