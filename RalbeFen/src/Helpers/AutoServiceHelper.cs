using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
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
        /// <summary>The inventory pendings of the selected vouchers (null when the database returns nothing).</summary>
        public XElement GetInventoryPendingDataBySelectedVoucherNos(List<string> selectedPendingVouchers)
        {
            var xmlElem = new XElement("PendingVouchersData", selectedPendingVouchers.Select(v => new XElement("VoucherData", new XAttribute("VoucherNo", v))));
            var resultXml = new TalleTor.Helpers.DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.FillInventoryPendingDataBySelectedVoucherNos.ToString(), xmlElem,
                TalleTor.LandevelEnums.TransType.Select.ToString());
            return string.IsNullOrEmpty(resultXml) ? null : XElement.Parse(resultXml);
        }

        /// <summary>The issue types of spare parts on a job card: 1 Warranty, 2 Paid (as the job card invoice report names them).</summary>
        public List<CommonMstData> GetIssueTypeData() => new List<CommonMstData> { new CommonMstData(1, "Warranty"), new CommonMstData(2, "Paid") };
    }
}
