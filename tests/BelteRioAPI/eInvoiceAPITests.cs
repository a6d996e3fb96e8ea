using BelteRio.API;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xunit;

namespace Tests.BelteRioAPI
{
    /// <summary>Each API job of eInvoiceAPI against the e-invoice stand-in server.</summary>
    [Collection("EInvoiceServer")]
    public class eInvoiceAPITests
    {
        private readonly EInvoiceServerFixture fx;

        public eInvoiceAPITests(EInvoiceServerFixture fx)
        {
            this.fx = fx;
        }

        private async Task<RespPlGenIRN> RegisterAsync(eInvoiceSession session, ReqPlGenIRN invoice)
        {
            TxnRespWithObj<RespPlGenIRN> gen = await eInvoiceAPI.GenIRNAsync(session, invoice);
            Assert.True(gen.IsSuccess, gen.TxnOutcome);
            return gen.RespObj;
        }

        [Fact]
        public async Task AuthToken_IsKeptOnTheSessionAndReusedWhileValid()
        {
            eInvoiceSession session = fx.NewSession();
            TxnRespWithObj<eInvoiceSession> first = await eInvoiceAPI.GetAuthTokenAsync(session);
            Assert.True(first.IsSuccess, first.TxnOutcome);
            string token = session.eInvApiLoginDetails.AuthToken;
            Assert.False(string.IsNullOrEmpty(token));
            Assert.Equal(32, Convert.FromBase64String(session.eInvApiLoginDetails.Sek).Length);
            Assert.False(string.IsNullOrEmpty(session.eInvApiSetting.client_id));
            Assert.True(session.eInvApiLoginDetails.E_InvoiceTokenExp > DateTime.Now);

            TxnRespWithObj<eInvoiceSession> again = await eInvoiceAPI.GetAuthTokenAsync(session);
            Assert.True(again.IsSuccess);
            Assert.Equal(token, session.eInvApiLoginDetails.AuthToken);
            Assert.Contains("Validity of previous Auth Token is not expired", again.TxnOutcome);

            TxnRespWithObj<eInvoiceSession> forced = await eInvoiceAPI.GetAuthTokenAsync(session, true);
            Assert.True(forced.IsSuccess);
            Assert.NotEqual(token, session.eInvApiLoginDetails.AuthToken);

            session.eInvApiLoginDetails.Password = "wrong";
            TxnRespWithObj<eInvoiceSession> refused = await eInvoiceAPI.GetAuthTokenAsync(session, true);
            Assert.False(refused.IsSuccess);
            Assert.StartsWith("1001 ", refused.TxnOutcome);
        }

        [Fact]
        public async Task GenIRN_RegistersTheInvoiceAndReadsTheSignedData()
        {
            eInvoiceSession session = fx.NewSession();
            ReqPlGenIRN invoice = EInvoiceServerFixture.NewInvoice();

            RespPlGenIRN irn = await RegisterAsync(session, invoice);

            Assert.Equal(64, irn.Irn.Length);
            Assert.Equal("ACT", irn.Status);
            Assert.Equal(irn.Irn, irn.ExtractedSignedInvoiceData.Irn);
            Assert.Equal(invoice.DocDtls.No, irn.ExtractedSignedInvoiceData.DocDtls.No);
            Assert.Equal(EInvoiceServerFixture.BuyerGstin, irn.ExtractedSignedQrCode.BuyerGstin);
            Assert.Equal(1, irn.ExtractedSignedQrCode.ItemCnt);
            Assert.False(string.IsNullOrEmpty(irn.JwtIssuer));
            Assert.NotNull(irn.QrCodeImage);

            // The same document again, sent as prebuilt JSON: refused with the first IRN's details.
            TxnRespWithObj<RespPlGenIRN> dup = await eInvoiceAPI.GenIRNAsync(session, JsonConvert.SerializeObject(invoice));
            Assert.False(dup.IsSuccess);
            Assert.Equal("2150", dup.ErrorDetails[0].ErrorCode);
            Assert.Contains(irn.Irn, JsonConvert.SerializeObject(dup.InfoDetails[0].Desc));
        }

        [Fact]
        public async Task CancelIRN_CancelsOnceAndTheInvoiceShowsCancelled()
        {
            eInvoiceSession session = fx.NewSession();
            RespPlGenIRN irn = await RegisterAsync(session, EInvoiceServerFixture.NewInvoice());
            ReqPlCancelIRN cancel = new ReqPlCancelIRN() { Irn = irn.Irn, CnlRsn = "2", CnlRem = "Data Entry Mistake" };

            TxnRespWithObj<RespPlCancelIRN> result = await eInvoiceAPI.CancelIRNIRNAsync(session, cancel);
            Assert.True(result.IsSuccess, result.TxnOutcome);
            Assert.Equal(irn.Irn, result.RespObj.Irn);
            Assert.False(string.IsNullOrEmpty(result.RespObj.CancelDate));

            Assert.Equal("CNL", (await eInvoiceAPI.GetEInvDetailsAsync(session, irn.Irn)).RespObj.Status);
            TxnRespWithObj<RespPlCancelIRN> again = await eInvoiceAPI.CancelIRNIRNAsync(session, cancel);
            Assert.False(again.IsSuccess);
            Assert.StartsWith("2220", again.TxnOutcome);
        }

        [Fact]
        public async Task GetIRN_FindsTheInvoiceByIrnAndByDocument()
        {
            eInvoiceSession session = fx.NewSession();
            ReqPlGenIRN invoice = EInvoiceServerFixture.NewInvoice();
            RespPlGenIRN irn = await RegisterAsync(session, invoice);

            TxnRespWithObj<RespPlGenIRN> byIrn = await eInvoiceAPI.GetEInvDetailsAsync(session, irn.Irn);
            Assert.True(byIrn.IsSuccess, byIrn.TxnOutcome);
            Assert.Equal(irn.AckNo, byIrn.RespObj.AckNo);
            Assert.Equal(invoice.DocDtls.No, byIrn.RespObj.ExtractedSignedInvoiceData.DocDtls.No);

            TxnRespWithObj<RespPlGenIRN> byDoc = await eInvoiceAPI.GetIRNDetailsByDocDetailsAsync(session, "INV", invoice.DocDtls.No, invoice.DocDtls.Dt);
            Assert.True(byDoc.IsSuccess, byDoc.TxnOutcome);
            Assert.Equal(irn.Irn, byDoc.RespObj.Irn);

            TxnRespWithObj<RespPlGenIRN> unknown = await eInvoiceAPI.GetEInvDetailsAsync(session, new string('0', 64));
            Assert.False(unknown.IsSuccess);
            Assert.Equal("2210", unknown.ErrorDetails[0].ErrorCode);
        }

        [Fact]
        public async Task GSTINDetails_ReturnsTheTaxpayerOrFails()
        {
            eInvoiceSession session = fx.NewSession();

            TxnRespWithObj<RespPlGetGSTIN> found = await eInvoiceAPI.GetGSTINDetailsAsync(session, EInvoiceServerFixture.BuyerGstin);
            Assert.True(found.IsSuccess, found.TxnOutcome);
            Assert.Equal("Buyer Stores Ltd", found.RespObj.LegalName);
            Assert.Equal(27, found.RespObj.StateCode);

            TxnRespWithObj<RespPlGetGSTIN> missing = await eInvoiceAPI.GetGSTINDetailsAsync(session, "07AAAAA0000A1Z5");
            Assert.False(missing.IsSuccess);
            Assert.Null(missing.RespObj);
        }

        [Fact]
        public async Task EwbByIRN_GeneratesReadsAndCancelsTheEWayBill()
        {
            eInvoiceSession session = fx.NewSession();
            RespPlGenIRN irn = await RegisterAsync(session, EInvoiceServerFixture.NewInvoice());

            ReqPlGenEwbByIRN req = new ReqPlGenEwbByIRN() { Irn = irn.Irn, Distance = 250, TransMode = "1", VehNo = "KA01AB1234", VehType = "R", TransDocDt = EInvoiceServerFixture.Today };
            TxnRespWithObj<RespPlGenEwbByIRN> gen = await eInvoiceAPI.GenEwbByIRNAsync(session, req);
            Assert.True(gen.IsSuccess, gen.TxnOutcome);
            Assert.True(gen.RespObj.EwbNo > 0);

            TxnRespWithObj<RespGetEWBByIRN> read = await eInvoiceAPI.GetEWBByIRNAsync(session, irn.Irn);
            Assert.True(read.IsSuccess, read.TxnOutcome);
            Assert.Equal(gen.RespObj.EwbNo, read.RespObj.EwbNo);

            TxnRespWithObj<RespPlCancelEWB> cancel = await eInvoiceAPI.CancelEWBAsync(session, new ReqPlCancelEWB() { ewbNo = gen.RespObj.EwbNo, cancelRsnCode = 2, cancelRmrk = "Cancelled" }, "CANEWB");
            Assert.True(cancel.IsSuccess, cancel.TxnOutcome);
            Assert.Equal(gen.RespObj.EwbNo.ToString(), cancel.RespObj.ewayBillNo);

            TxnRespWithObj<RespPlCancelEWB> again = await eInvoiceAPI.CancelEWBAsync(session, new ReqPlCancelEWB() { ewbNo = gen.RespObj.EwbNo, cancelRsnCode = 2, cancelRmrk = "Cancelled" }, "CANEWB");
            Assert.False(again.IsSuccess);
            Assert.StartsWith("312", again.TxnOutcome);
        }
    }
}
