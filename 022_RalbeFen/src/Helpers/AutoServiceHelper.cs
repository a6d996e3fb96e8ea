using System.Collections.Generic;
using PrivoLia;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// The lists of the vehicle service screens and their configuration (service types, issue
    /// types, fuel status, round-off types, invoice and payment modes), as TalleTor's list
    /// helpers give them.
    /// </summary>
    public class AutoServiceHelper
    {
        public List<CommonMstData> GetServiceTypeData() => new ListHelper().GetServiceTypeData();
        public List<CommonMstData> GetFuelStatusData() => new ListHelper().GetFuelStatusData();
        public List<CommonMstData> GetRoundoffTypeListByReturnasCommonMstData() => new ListHelper().GetRoundoffTypeListByReturnasCommonMstData();
        public List<CommonMstData> GetInvoiceModeListByReturnsCommonMstData() => new VoucherHelper().GetInvoiceModeListByReturnsCommonMstData();
        public List<CommonMstData> GetPaymentModeListByReturnsCommonMstData() => new VoucherHelper().GetPaymentModeListByReturnsCommonMstData();

        /// <summary>The issue types of spare parts on a job card: 1 Warranty, 2 Paid (as the job card invoice report names them).</summary>
        public List<CommonMstData> GetIssueTypeData() => new List<CommonMstData> { new CommonMstData(1, "Warranty"), new CommonMstData(2, "Paid") };
    }
}
