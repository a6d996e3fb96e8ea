using BelteRio.API;
using RestSharp;
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Tests.BelteRioAPI
{
    [Collection("EInvoiceServer")]
    public class APIToolsTests
    {
        private readonly EInvoiceServerFixture fx;

        public APIToolsTests(EInvoiceServerFixture fx)
        {
            this.fx = fx;
        }

        private static Task<APITxnLogArgs> Scan(HttpStatusCode status, string content, string uri = "http://127.0.0.1/eicore/v1.03/Invoice")
        {
            RestResponse response = new RestResponse() { StatusCode = status, Content = content, ResponseUri = new Uri(uri) };
            return APITools.ScanAPIResponse(null, "Test", response);
        }

        [Fact]
        public async Task ScanAPIResponse_ClassifiesTheReplyShapes()
        {
            APITxnLogArgs empty = await Scan(HttpStatusCode.BadGateway, "");
            Assert.False(empty.IsSuccess);
            Assert.Equal("Failed to get Response. Check connectivity or API settings.", empty.OutcomeMsg);

            APITxnLogArgs gsp = await Scan(HttpStatusCode.OK, "{\"status_cd\":\"0\",\"error\":{\"error_cd\":\"GSP102\",\"message\":\"Invalid ASP credentials.\"}}");
            Assert.False(gsp.IsSuccess);
            Assert.Equal("Invalid ASP credentials.", gsp.ErrCode);
            Assert.Equal("GSP102", gsp.ErrorDetails[0].ErrorCode);

            APITxnLogArgs errors = await Scan(HttpStatusCode.OK, "{\"Status\":0,\"ErrorDetails\":[{\"ErrorCode\":\"2150\",\"ErrorMessage\":\"Duplicate IRN\"},{\"ErrorCode\":\"2201\",\"ErrorMessage\":\"Bad date\"}]}");
            Assert.False(errors.IsSuccess);
            Assert.Equal("2150,2201", errors.ErrCode);
            Assert.Equal("2150: Duplicate IRN" + Environment.NewLine + "2201: Bad date" + Environment.NewLine, errors.OutcomeMsg);
            Assert.Equal("2201", errors.ErrorDetails[1].ErrorCode);

            string ewbError = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"errorCodes\":\"325,\"}"));
            APITxnLogArgs ewb = await Scan(HttpStatusCode.OK, "{\"status\":\"0\",\"error\":\"" + ewbError + "\"}", "http://127.0.0.1/ewaybillapi/v1.03/ewayapi");
            Assert.False(ewb.IsSuccess);
            Assert.Equal("325", ewb.ErrCode);
            Assert.Contains("325", ewb.ErrorDetails[0].ErrorMessage);

            APITxnLogArgs ok = await Scan(HttpStatusCode.OK, "{\"Status\":1,\"Data\":\"x\"}");
            Assert.True(ok.IsSuccess);
            Assert.Equal("Success", ok.OutcomeMsg);

            APITxnLogArgs unknown = await Scan(HttpStatusCode.OK, "{\"result\":\"?\"}");
            Assert.False(unknown.IsSuccess);
        }

        [Fact]
        public async Task ScanAPIResponse_InvalidToken_RefreshesTheSessionToken()
        {
            eInvoiceSession session = fx.NewSession();
            Assert.True((await eInvoiceAPI.GetAuthTokenAsync(session)).IsSuccess);
            session.eInvApiLoginDetails.AuthToken = "stale-token";

            TxnRespWithObj<RespPlGetGSTIN> failed = await eInvoiceAPI.GetGSTINDetailsAsync(session, EInvoiceServerFixture.Gstin);
            Assert.False(failed.IsSuccess);
            Assert.StartsWith(APITools.AUTH_TOKEN_REFRESHED_INTERNALLY, failed.TxnOutcome);
            Assert.NotEqual("stale-token", session.eInvApiLoginDetails.AuthToken);

            Assert.True((await eInvoiceAPI.GetGSTINDetailsAsync(session, EInvoiceServerFixture.Gstin)).IsSuccess);
        }
    }
}
