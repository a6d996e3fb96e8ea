using System.Threading.Tasks;
using BelteRio.API;
using FensaLia.Helpers;
using TaxProEWB.API;

namespace ZendaVan.EInvoiceReports
{
    /// <summary>
    /// The e-invoice settings screen's token request: the saved session (API settings and the
    /// taxpayer's login) first, then a fresh token from the API when the login was found.
    /// </summary>
    public class EInvHelper
    {
        private readonly eInvoiceSession _session = new eInvoiceSession(false, false);
        private int _status;

        public async Task GetEInvStatus()
        {
            _status = await new EInvEwbAPIHelper().GetEInvSessionDetails(_session);
        }

        public async Task GetAuthToken()
        {
            if (new EInvEwbAPIHelper().ValidateStatus(_status, "EInv"))
                await eInvoiceAPI.GetAuthTokenAsync(_session, true);
        }
    }

    /// <summary>
    /// The same for the e-way bill settings screen.
    /// </summary>
    public class EWBCancelHelper
    {
        private readonly EWBSession _session = new EWBSession(false, false);
        private int _status;

        public async Task GetEwbStatus()
        {
            _status = await new EInvEwbAPIHelper().GetEwbSessionDetails(_session);
        }

        public async Task GetAuthToken()
        {
            if (new EInvEwbAPIHelper().ValidateStatus(_status, "EWB"))
                await EWBAPI.GetAuthTokenAsync(_session);
        }

        /// <summary>
        /// The e-way bill cancellation report's Cancel: sends the bill's cancellation (reason 2,
        /// "Data Entry Mistake", as the e-invoice cancellation sends) once GetEwbStatus has found
        /// the login; on success the bill's local status becomes CNL and the cancellation is
        /// recorded, else the outcome is shown.
        /// </summary>
        public async Task<bool> CancelEWBByGivenEWB_No(string transId, string ewbNo)
        {
            long ewbNumber;
            if (!new EInvEwbAPIHelper().ValidateStatus(_status, "EWB") || !long.TryParse(ewbNo, out ewbNumber))
                return false;
            ReqCancelEwbPl request = new ReqCancelEwbPl() { ewbNo = ewbNumber, cancelRsnCode = 2, cancelRmrk = "Data Entry Mistake" };
            TxnRespWithObjAndInfo<RespCancelEwbPl> result = await EWBAPI.CancelEWBAsync(_session, request);
            if (result.IsSuccess)
            {
                GSPInsertHelper gsp = new GSPInsertHelper();
                gsp.UpdateEWBStatus(transId);
                gsp.SaveGSPTransEWBCancelData(transId, result.RespObj, request);
                return true;
            }
            new GarlaRex.MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.OK, result.TxnOutcome);
            return false;
        }
    }
}
