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
    }
}
