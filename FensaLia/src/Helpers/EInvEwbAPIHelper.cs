using BelteRio.API;
using System.Data;
using System.Threading.Tasks;
using TalleTor.Helpers;
using TaxProEWB.API;

namespace FensaLia.Helpers
{
    /// <summary>
    /// Readies the e-invoice and e-way bill API sessions before a call: the API settings come from
    /// their JSON files beside the program, the taxpayer's login from the rows that the e-invoice and
    /// e-way bill settings screens save (dbo.GSP_EInvoiceAPILoginDetails, dbo.GSP_EwbAPILoginDetails).
    /// The status is 1 when a login row was found, else 0.
    /// </summary>
    public class EInvEwbAPIHelper
    {
        public Task<int> GetEInvSessionDetails(eInvoiceSession session)
        {
            session.eInvApiSetting = Shared.LoadAPIDetails<eInvoiceApiSetting>(eInvoiceSession.API_SETTING_FILE);
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery("select top(1) UserName,Password,GSTIN from dbo.GSP_EInvoiceAPILoginDetails");
            if (dt == null || dt.Rows.Count == 0)
                return Task.FromResult(0);
            session.eInvApiLoginDetails.UserName = dt.Rows[0]["UserName"].ToString();
            session.eInvApiLoginDetails.Password = dt.Rows[0]["Password"].ToString();
            session.eInvApiLoginDetails.GSTIN = dt.Rows[0]["GSTIN"].ToString();
            return Task.FromResult(1);
        }

        public Task<int> GetEwbSessionDetails(EWBSession session)
        {
            session.EwbApiSetting = new EWBSession(true, false).EwbApiSetting;
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery("select top(1) EwbGSTIN,EwbUserId,EwbPassword from dbo.GSP_EwbAPILoginDetails");
            if (dt == null || dt.Rows.Count == 0)
                return Task.FromResult(0);
            session.EwbApiLoginDetails.EwbGstin = dt.Rows[0]["EwbGSTIN"].ToString();
            session.EwbApiLoginDetails.EwbUserID = dt.Rows[0]["EwbUserId"].ToString();
            session.EwbApiLoginDetails.EwbPassword = dt.Rows[0]["EwbPassword"].ToString();
            return Task.FromResult(1);
        }

        /// <summary>
        /// True when the session ("EInv" or "EWB") has its login; the caller then sends the request.
        /// </summary>
        public bool ValidateStatus(int status, string apiType)
        {
            return status == 1;
        }
    }
}
