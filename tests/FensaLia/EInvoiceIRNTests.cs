using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using BelteRio.API;
using GarlaRex;
using PrivoLia;
using PrivoLia.TransactionsModel;
using Tests.BelteRioAPI;
using Xunit;
using ZendaVan.EInvoiceReports;

namespace Tests.FensaLia
{
    /// <summary>
    /// The sales invoice's e-invoice job as its screens run it (EInvHelper over 011's session and
    /// GSP helpers) against the replacement portal.
    /// </summary>
    [Collection("EInvoiceServer")]
    public class EInvoiceIRNTests
    {
        private readonly EInvoiceServerFixture fx;

        public EInvoiceIRNTests(EInvoiceServerFixture fx)
        {
            this.fx = fx;
        }

        [Fact]
        public async Task GenerateIRN_RegistersTheInvoiceAndHandsTheAnswerToSaveGSPTransData()
        {
            // The sales invoice as SaveMechanismForEInv leaves it before the call: its TransId,
            // the e-invoice fields, one line with a product and one empty line.
            var vm = (AccountingSalesViewModel)FormatterServices.GetUninitializedObject(typeof(AccountingSalesViewModel));
            vm._transId = 4711;
            vm._headerData = new AccountingSalesHeaderData(vm)
            {
                EInvCategory = "B2B", EInvDocType = "INV", EInvIGSTOnINTRA = "N", EInvDocNo = "SI-" + DateTime.Now.Ticks % 1000000000, EInvDocDate = EInvoiceServerFixture.Today,
                Party = new CommonMstData { Id = 9, Name = "Buyer Stores Ltd" }, PartyGST = EInvoiceServerFixture.BuyerGstin, PartyState = "27-Maharashtra",
                PartyAddress1 = "2 Marine Drive", PartyCity = "Mumbai", PartyPIN = "400001"
            };
            vm._bodyDataSource = new ObservableCollection<AccountingSalesBodyData>
            {
                new AccountingSalesBodyData(vm) { Product = new CommonMstData { Id = 3, Name = "Rice" }, HSN = "1006", Qty = 10m, Unit = new CommonMstData { Name = "KGS" }, Rate = 50m, Gross = 500m, Net = 500m, VATRate = 5m, VAT = 25m },
                new AccountingSalesBodyData(vm)
            };
            vm._footerData = new AccountingSalesSummaryData(vm) { BillValue = 525m };
            var company = new CompanyData { CompanyName = "Local Traders Pvt Ltd", GST = EInvoiceServerFixture.Gstin, Address1 = "1 MG Road", City = "Bengaluru", PIN = "560001", StateCode = "29" };

            // GetEInvStatus takes the API settings from E_InvoiceApiSetting.json and the login from
            // dbo.GSP_EInvoiceAPILoginDetails through GetDataBaseResultHelper, which sets WPF's
            // wait cursor (PresentationCore, absent under Mono): the session it would fill is
            // filled with the fixture's portal and login instead.
            var einv = new EInvHelper();
            var session = (eInvoiceSession)typeof(EInvHelper).GetField("_session", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(einv);
            eInvoiceSession portal = fx.NewSession();
            session.eInvApiSetting = portal.eInvApiSetting;
            session.eInvApiLoginDetails = portal.eInvApiLoginDetails;
            typeof(EInvHelper).GetField("_status", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(einv, 1);

            Exception dbCall = await Record.ExceptionAsync(() => einv.GenerateIRN(company, vm));

            // The portal registered the invoice (IGST: Maharashtra buyer, Karnataka seller) and its
            // answer is on the header.
            var h = vm._headerData;
            TxnRespWithObj<RespPlGenIRN> kept = await eInvoiceAPI.GetIRNDetailsByDocDetailsAsync(portal, "INV", h.EInvDocNo, h.EInvDocDate);
            Assert.True(kept.IsSuccess, kept.TxnOutcome);
            Assert.Equal(64, h.EInvIRN.Length);
            Assert.Equal(kept.RespObj.Irn, h.EInvIRN);
            Assert.Equal(kept.RespObj.AckNo, h.EInvAckNo);
            Assert.Equal(kept.RespObj.AckDt, h.EInvAckDate);
            Assert.Equal(25m, kept.RespObj.ExtractedSignedInvoiceData.ValDtls.IgstVal);

            // Then the same answer went to SaveGSPTransData for TransId 4711: it built its insert
            // (IRN, ack number and date, document number, status) and stopped only at the data
            // layer's WPF cursor, past every value it reads.
            Assert.IsType<System.IO.FileNotFoundException>(dbCall);
            Assert.Contains("PresentationCore", dbCall.Message);
            Assert.Matches(@"^\s*at TalleTor\.Helpers\.GetDataBaseResultHelper\.GetResultFromDB[^\n]*\n\s*at FensaLia\.Helpers\.GSPInsertHelper\.SaveGSPTransData[^\n]*\n\s*at ZendaVan\.EInvoiceReports\.EInvHelper\.GenerateIRN", dbCall.StackTrace);
        }
    }
}
